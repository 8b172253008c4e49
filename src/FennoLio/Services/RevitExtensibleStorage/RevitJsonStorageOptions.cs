using System;

namespace FennoLio.Services.RevitExtensibleStorage;

/// <summary>
/// The Revit schema that holds one JSON storage's data.
/// </summary>
public class RevitJsonStorageOptions
{
    public AccessLevel ReadAccessLevel { get; set; } = AccessLevel.Public;

    public AccessLevel WriteAccessLevel { get; set; } = AccessLevel.Public;

    /// <summary>
    /// Revit finds the stored data by this GUID.
    /// </summary>
    public Guid SchemaGuid { get; set; }

    public string SchemaName { get; set; } = string.Empty;

    public string VendorId { get; set; } = string.Empty;
}
