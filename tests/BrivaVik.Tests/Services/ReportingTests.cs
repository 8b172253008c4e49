/*
 * Checks the table of operation messages and the schema debug command. The first test reads the
 * private table by reflection and checks that it covers every error code with non-blank text. It
 * then formats lines for two element ids. The second test selects one instance whose type carries
 * a schema, runs the command and compares the single logged message.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BrivaVik.Commands.Debug;
using BrivaVik.Features.Reporting;
using FennoLio.Core.Configurators.Filtering.Models;

namespace BrivaVik.Tests.Services;

[Collection(HostCollection.Name)]
public class ReportingTests
{
    [Fact]
    public void OperationMessagesFormatEveryCodeFromTheResources()
    {
        // OperationMessages.All is non-public and static, so it is read by reflection. If it is
        // renamed or moved, the null-forgiving chain throws here.
        var all = (IReadOnlyDictionary<OperationErrorCode, ErrorCodeDescriptor>)typeof(OperationReporter).Assembly
            .GetType("BrivaVik.Features.Reporting.OperationMessages")!
            .GetField("All", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)!.GetValue(null)!;
        IReadOnlyList<ElementId> ids = [new ElementId(7), new ElementId(12)];
        string Line(OperationErrorCode code, Dictionary<string, string>? metadata = null) =>
            all[code].FormatLine(new OperationError(code, ids, metadata));

        // The sorted keys must equal the full list of enum values, so every code needs exactly one
        // descriptor.
        Assert.Equal(Enum.GetValues<OperationErrorCode>(), all.Keys.Order());
        Assert.All(all.Values, d => Assert.False(string.IsNullOrWhiteSpace(d.Heading) || string.IsNullOrWhiteSpace(d.Footer)));
        // Group messages put the text first, then an "Elements:" line. Each id is written as
        // [id](id).
        Assert.Equal("A group of 2 wiring accessories has no plate type of the same orientation and number of items.\nElements: [7](7), [12](12)",
            Line(OperationErrorCode.GroupNoMatchingPlateType));
        Assert.Equal("[7](7), [12](12): item S9 is not in the catalogue.",
            Line(OperationErrorCode.ItemNotFoundInDatabase, new() { [OperationError.MetaKeys.ItemCode] = "S9" }));
        // Without metadata, the item code in the line falls back to "unknown".
        Assert.Equal("[7](7), [12](12): item unknown is not in the catalogue.", Line(OperationErrorCode.ItemNotFoundInDatabase));
        Assert.StartsWith("[7](7), [12](12): ", Line(OperationErrorCode.ItemNotMatchingConfiguration));
        Assert.EndsWith("\nElements: [7](7), [12](12)", Line(OperationErrorCode.DoublePlateRequired));
    }

    [Fact]
    public void TheSchemaDebugCommandShowsTheSchemaOfThePickedInstancesType()
    {
        using var stand = new ServicesStand();
        var schema = ServicesStand.Schema("S1");
        schema.AppVersion = "1.2.3";
        schema.Filters = [new ConfiguratorFilter("Colour", "White"), new ConfiguratorFilter("Range", "Classic")];
        var instance = stand.AddInstance(stand.AddType("BV_SocketOutlet", "socket", schema), XYZ.Zero);
        stand.UiDocument.Selection.SetElementIds([instance.Id]);
        var message = string.Empty;

        // Execute is called directly, with ExternalCommandData wrapping the UiApplication from
        // Nice3point's Context.
        var result = new GetElementSchemaData().Execute(new ExternalCommandData(Nice3point.Revit.Toolkit.Context.UiApplication), ref message, new ElementSet());

        Assert.Equal(Result.Succeeded, result);
        // Filters appear as "name : value" entries separated by blank lines, in the order they
        // were set on the schema.
        Assert.Equal("Information:Item Code: S1\n\nCategory: WiringAccessory\n\nRevit Family Name: BV_SocketOutlet.rfa\n\n" +
                     "App Version: 1.2.3\n\nFilters: Colour : White\n\nRange : Classic:False", Assert.Single(stand.Messages.Log));
    }
}
