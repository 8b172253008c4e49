using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using FennoLio.Abstractions;
using FennoLio.Core.Json;
using RevitAccessLevel = Autodesk.Revit.DB.ExtensibleStorage.AccessLevel;

namespace FennoLio.Services.RevitExtensibleStorage;

/// <summary>
/// Keeps T as a JSON string in one field of a Revit schema entity on the element. The schema is
/// created on the first save. Save and Reset change the document, so they need an open
/// transaction.
/// </summary>
public class RevitJsonStorage<T>(RevitJsonStorageOptions options, IJsonService jsonService) : IRevitJsonStorage<T>
    where T : class, new()
{
    private const string JsonFieldName = "Json";

    private readonly RevitJsonStorageOptions _options = options;
    private readonly IJsonService _jsonService = jsonService;

    /// <summary>
    /// Replaces whatever this schema held on the element.
    /// </summary>
    public void Save(Element element, T data)
    {
        var entity = new Entity(GetOrCreateSchema());
        entity.Set(JsonFieldName, _jsonService.Serialize(data));
        element.SetEntity(entity);
    }

    /// <summary>
    /// Null when the element holds no data of this schema, for example after Reset. Only the
    /// element itself is read, not its type.
    /// </summary>
    public T Load(Element element)
    {
        var schema = Schema.Lookup(_options.SchemaGuid);
        if (schema is null)
        {
            return null;
        }

        var entity = element.GetEntity(schema);
        if (entity is null || !entity.IsValid())
        {
            return null;
        }

        var json = entity.Get<string>(JsonFieldName);
        return string.IsNullOrWhiteSpace(json) ? null : _jsonService.Deserialize<T>(json);
    }

    /// <summary>
    /// Removes this schema's data from the element; an element without it is left as it is.
    /// </summary>
    public void Reset(Element element)
    {
        var schema = Schema.Lookup(_options.SchemaGuid);
        if (schema is null)
        {
            return;
        }

        element.DeleteEntity(schema);
    }

    private Schema GetOrCreateSchema()
    {
        var schema = Schema.Lookup(_options.SchemaGuid);
        if (schema is not null)
        {
            return schema;
        }

        var builder = new SchemaBuilder(_options.SchemaGuid);
        builder.SetReadAccessLevel(ToRevit(_options.ReadAccessLevel));
        builder.SetWriteAccessLevel(ToRevit(_options.WriteAccessLevel));
        builder.SetVendorId(_options.VendorId);
        builder.SetSchemaName(_options.SchemaName);
        builder.AddSimpleField(JsonFieldName, typeof(string));
        return builder.Finish();
    }

    private static RevitAccessLevel ToRevit(AccessLevel accessLevel) => accessLevel switch
    {
        AccessLevel.Public => RevitAccessLevel.Public,
        AccessLevel.Vendor => RevitAccessLevel.Vendor,
        AccessLevel.Application => RevitAccessLevel.Application,
        _ => throw new ArgumentOutOfRangeException(nameof(accessLevel), accessLevel, null)
    };
}
