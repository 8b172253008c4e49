/*
 * Builds the lookup the error view uses to render each error code. It pairs four codes with a
 * heading, footer, color and line formatter. Headings, footers and line formats all come from a
 * resource file in this assembly. The formatters fill those format strings with the error's
 * element ids, written as links, and for one code with the item code taken from metadata.
 */
using Autodesk.Revit.DB;
using FennoLio.Views.Shell;

namespace BrivaVik.Features.Reporting;

internal static class OperationMessages
{
    private static string FormatGroupNoMatchingPlateType(OperationError error)
    {
        // The first placeholder receives the number of ids, not the ids themselves. The ids go on
        // a second line.
        var line = string.Format(
            Resources.GetString("GroupNoMatchingPlateType_Line"),
            error.ElementIds.Count);
        var idList = string.Format(
            Resources.GetString("GroupNoMatchingPlateType_LineIds"),
            IdLinks(error.ElementIds));
        return $"{line}\n{idList}";
    }

    private static string FormatItemNotFoundInDatabase(OperationError error)
    {
        // TryGetValue leaves name null when the key is missing. A null Metadata skips the call
        // entirely, so both cases fall through to "unknown" on the next line.
        string? name = null;
        error.Metadata?.TryGetValue(OperationError.MetaKeys.ItemCode, out name);
        name ??= "unknown";
        return string.Format(
            Resources.GetString("ItemNotFoundInDatabase_Line"),
            IdLinks(error.ElementIds),
            name);
    }

    private static string FormatItemNotMatchingConfiguration(OperationError error)
    {
        return string.Format(
            Resources.GetString("ItemNotMatchingConfiguration_Line"),
            IdLinks(error.ElementIds));
    }

    private static string FormatDoublePlateRequired(OperationError error)
    {
        var line = Resources.GetString("DoublePlateRequired_Line");
        var idList = string.Format(
            Resources.GetString("DoublePlateRequired_LineIds"),
            IdLinks(error.ElementIds));
        return $"{line}\n{idList}";
    }

    private static string IdLink(ElementId id)
    {
        // Writes the id as both link text and target. For example, an id of 12345 becomes
        // "[12345](12345)".
        return $"[{id}]({id})";
    }

    private static string IdLinks(IEnumerable<ElementId> ids)
    {
        // Ids 1 and 2 give "[1](1), [2](2)". An empty sequence gives an empty string.
        return string.Join(", ", ids.Select(IdLink));
    }

    /// <summary>
    /// Static initializers run in textual order. This field must stay above All, because All's
    /// initializer reads Resources. Moving it below would leave Resources null while All is being
    /// built.
    /// </summary>
    private static readonly System.Resources.ResourceManager Resources =
        new(
            "BrivaVik.Features.Reporting.Resources.ReportingMessages",
            typeof(OperationMessages).Assembly);

    /// <summary>
    /// ItemNotFoundInDatabase is shown in red. The other three codes are shown in blue. A code
    /// missing from this dictionary has no descriptor here.
    /// </summary>
    internal static readonly
        IReadOnlyDictionary<OperationErrorCode, ErrorCodeDescriptor> All =
            new Dictionary<OperationErrorCode, ErrorCodeDescriptor>
            {
                [OperationErrorCode.GroupNoMatchingPlateType] = new(
                    Resources.GetString("GroupNoMatchingPlateType_Heading"),
                    Resources.GetString("GroupNoMatchingPlateType_Footer"),
                    ShellColor.Blue,
                    error => FormatGroupNoMatchingPlateType(error)
                ),

                [OperationErrorCode.ItemNotFoundInDatabase] = new(
                    Resources.GetString("ItemNotFoundInDatabase_Heading"),
                    Resources.GetString("ItemNotFoundInDatabase_Footer"),
                    ShellColor.Red,
                    error => FormatItemNotFoundInDatabase(error)
                ),

                [OperationErrorCode.ItemNotMatchingConfiguration] = new(
                    Resources.GetString("ItemNotMatchingConfiguration_Heading"),
                    Resources.GetString("ItemNotMatchingConfiguration_Footer"),
                    ShellColor.Blue,
                    error => FormatItemNotMatchingConfiguration(error)
                ),

                [OperationErrorCode.DoublePlateRequired] = new(
                    Resources.GetString("DoublePlateRequired_Heading"),
                    Resources.GetString("DoublePlateRequired_Footer"),
                    ShellColor.Blue,
                    error => FormatDoublePlateRequired(error)
                ),
            };
}
