namespace BrivaVik.Features.Reporting;

/// <summary>
/// The kinds of problem a plates placement reports. OperationMessages gives each its texts.
/// </summary>
public enum OperationErrorCode
{
    /// <summary>
    /// No plate type of the chosen configurations fits the group's orientation and item count.
    /// </summary>
    GroupNoMatchingPlateType,

    /// <summary>
    /// The element's item code is not in the catalogue.
    /// </summary>
    ItemNotFoundInDatabase,

    /// <summary>
    /// The item belongs to a range the plate configurations do not serve.
    /// </summary>
    ItemNotMatchingConfiguration,

    /// <summary>
    /// The items take a double plate, and none of the chosen configurations is double.
    /// </summary>
    DoublePlateRequired
}
