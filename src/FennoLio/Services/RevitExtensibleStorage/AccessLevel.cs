namespace FennoLio.Services.RevitExtensibleStorage;

/// <summary>
/// Who may read or write a schema's data; mirrors Revit's ExtensibleStorage.AccessLevel.
/// </summary>
public enum AccessLevel
{
    /// <summary>
    /// Any add-in.
    /// </summary>
    Public,

    /// <summary>
    /// Only add-ins of the schema's vendor.
    /// </summary>
    Vendor,

    /// <summary>
    /// Only the add-in that created the schema.
    /// </summary>
    Application
}
