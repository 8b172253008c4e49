// Stand-in for the Revit API (RevitAPI.dll): Autodesk.Revit.DB.ExtensibleStorage schemas and entities.
namespace Autodesk.Revit.DB.ExtensibleStorage;

/// <summary>Who may read or write a schema's data.</summary>
public enum AccessLevel
{
    Public,
    Vendor,
    Application
}

/// <summary>Builds a schema; <see cref="Finish"/> registers it for the session.</summary>
public class SchemaBuilder
{
    private readonly Guid _guid;
    private readonly List<Field> _fields = new();
    private AccessLevel _writeAccessLevel = AccessLevel.Public;
    private string _vendorId = string.Empty;
    private string _schemaName = string.Empty;

    public SchemaBuilder(Guid guid) => _guid = guid;

    public SchemaBuilder SetReadAccessLevel(AccessLevel readAccessLevel) => this;

    public SchemaBuilder SetWriteAccessLevel(AccessLevel writeAccessLevel) => With(() => _writeAccessLevel = writeAccessLevel);

    public SchemaBuilder SetVendorId(string vendorId) => With(() => _vendorId = vendorId);

    public SchemaBuilder SetSchemaName(string schemaName) => With(() => _schemaName = schemaName);

    /// <summary>Adds a field holding one value of <paramref name="fieldType"/>.</summary>
    public FieldBuilder AddSimpleField(string fieldName, Type fieldType)
    {
        if (_fields.Any(f => f.FieldName == fieldName))
            throw new Exceptions.ArgumentException($"The field '{fieldName}' already exists.");
        _fields.Add(new Field(fieldName, fieldType));
        return new FieldBuilder();
    }

    /// <summary>Registers the schema; throws when a schema with this GUID exists.</summary>
    public Schema Finish()
    {
        if (Schema.Lookup(_guid) is not null)
            throw new Exceptions.ArgumentException($"A schema with GUID {_guid} already exists.");
        var schema = new Schema(_guid, _schemaName, _vendorId, _writeAccessLevel, _fields);
        Schema.Registered[_guid] = schema;
        return schema;
    }

    private SchemaBuilder With(Action set)
    {
        set();
        return this;
    }
}

/// <summary>The builder of one field.</summary>
public class FieldBuilder;

/// <summary>A field of a schema.</summary>
public class Field
{
    internal Field(string fieldName, Type valueType)
    {
        FieldName = fieldName;
        ValueType = valueType;
    }

    internal string FieldName { get; }
    internal Type ValueType { get; }
}

/// <summary>A registered data layout, found by GUID.</summary>
public class Schema
{
    internal static Dictionary<Guid, Schema> Registered { get; } = new();

    private readonly List<Field> _fields;

    internal Schema(Guid guid, string schemaName, string vendorId, AccessLevel write, IEnumerable<Field> fields)
    {
        GUID = guid;
        SchemaName = schemaName;
        VendorId = vendorId;
        WriteAccessLevel = write;
        _fields = fields.ToList();
    }

    internal Guid GUID { get; }
    public string SchemaName { get; }
    public string VendorId { get; }
    public AccessLevel WriteAccessLevel { get; }

    /// <summary>The schema registered under this GUID, or null.</summary>
    public static Schema Lookup(Guid guid) => Registered.TryGetValue(guid, out var schema) ? schema : null;

    /// <summary>The field with that name, or null.</summary>
    internal Field GetField(string fieldName) => _fields.FirstOrDefault(f => f.FieldName == fieldName);
}

/// <summary>Data of one schema, stored on an element with Element.SetEntity.</summary>
public class Entity
{
    private readonly Dictionary<string, object> _values = new();

    /// <summary>An invalid entity, without schema.</summary>
    public Entity()
    {
    }

    public Entity(Schema schema) => Schema = schema;

    internal Schema Schema { get; }

    public bool IsValid() => Schema is not null;

    public void Set<FieldType>(string fieldName, FieldType value) => _values[GetField(fieldName, typeof(FieldType)).FieldName] = value;

    /// <summary>The field's value; the default when it was never set.</summary>
    public FieldType Get<FieldType>(string fieldName) =>
        _values.TryGetValue(GetField(fieldName, typeof(FieldType)).FieldName, out var value) ? (FieldType)value : default;

    internal Entity Copy()
    {
        var copy = new Entity(Schema);
        foreach (var (name, value) in _values)
            copy._values[name] = value;
        return copy;
    }

    private Field GetField(string fieldName, Type valueType)
    {
        var field = Schema?.GetField(fieldName) ?? throw new Exceptions.ArgumentException($"The schema has no field '{fieldName}'.");
        if (field.ValueType != valueType)
            throw new Exceptions.ArgumentException($"The field '{fieldName}' holds {field.ValueType.Name}, not {valueType.Name}.");
        return field;
    }
}
