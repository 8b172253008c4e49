// Stand-in for the Revit API (RevitAPI.dll): Autodesk.Revit.DB.Element, the base of everything a document holds.
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB;

/// <summary>
/// An element of a document. Creating one adds it to its document under a new id.
/// </summary>
public class Element
{
    private readonly Dictionary<Guid, Entity> _entities = new();
    private Location _location;
    private string _name = string.Empty;

    protected Element(Document document)
    {
        Document = document;
        Id = document.Add(this);
    }

    public ElementId Id { get; }
    public Document Document { get; }

    /// <summary>False once the element is deleted.</summary>
    public bool IsValidObject { get; internal set; } = true;

    public virtual string Name
    {
        get => _name;
        set => _name = value;
    }

    /// <summary>The element's category; null when it has none.</summary>
    public Category Category { get; set; }

    public Location Location
    {
        get => _location;
        internal set
        {
            _location = value;
            if (value is not null)
                value.Owner = this;
        }
    }

    /// <summary>The parameters in the order they were added.</summary>
    public ParameterSet Parameters { get; } = new();

    /// <summary>The built-in parameter, or null when the element does not have it.</summary>
    public Parameter get_Parameter(BuiltInParameter parameterId) =>
        parameterId == BuiltInParameter.INVALID ? null : Parameters.Items.FirstOrDefault(p => p.BuiltInParameter == parameterId);

    /// <summary>The shared parameter with this GUID, or null when the element does not have it.</summary>
    public Parameter get_Parameter(Guid guid) => Parameters.Items.FirstOrDefault(p => p.IsShared && p.GUID == guid);

    /// <summary>The id of the element's type; invalid for elements without a type.</summary>
    public virtual ElementId GetTypeId() => ElementId.InvalidElementId;

    public GeometryObject GetGeometryObjectFromReference(Reference reference) =>
        reference.ElementId == Id ? reference.GeometryObject : null;

    public bool IsHidden(View view) => view.HiddenElementIds.Contains(Id);

    /// <summary>Model elements can be hidden in a view; types and views cannot.</summary>
    public bool CanBeHidden(View view) => this is not ElementType && this is not View;

    /// <summary>The stored entity of the schema, or an invalid entity when none is stored.</summary>
    public Entity GetEntity(Schema schema) =>
        _entities.TryGetValue(schema.GUID, out var entity) ? entity.Copy() : new Entity();

    public void SetEntity(Entity entity)
    {
        if (!entity.IsValid())
            throw new Exceptions.ArgumentException("The entity is not valid.");
        _entities[entity.Schema.GUID] = entity.Copy();
    }

    /// <summary>Removes the schema's entity; false when none was stored.</summary>
    public bool DeleteEntity(Schema schema) => _entities.Remove(schema.GUID);

    /// <summary>The connectors the element owns; none by default.</summary>
    internal virtual ConnectorManager OwnConnectorManager => null;

    /// <summary>Copies the parameters and entities of this element onto <paramref name="target"/>.</summary>
    internal void CopyDataTo(Element target)
    {
        target.Category = Category;
        foreach (var parameter in Parameters.Items)
            parameter.CopyTo(target);
        foreach (var (guid, entity) in _entities)
            target._entities[guid] = entity.Copy();
    }

    /// <summary>Moves or rotates the element: its location and its connectors.</summary>
    internal virtual void ApplyTransform(Transform transform)
    {
        Location?.Apply(transform);
        ApplyToConnectors(transform);
    }

    internal void ApplyToConnectors(Transform transform)
    {
        foreach (var connector in OwnConnectorManager?.Items ?? Enumerable.Empty<Connector>())
            connector.Apply(transform);
    }

    /// <summary>The points that bound the element: its location and connector origins.</summary>
    internal IEnumerable<XYZ> GetExtentPoints()
    {
        if (Location is LocationPoint point)
            yield return point.Point;
        if (Location is LocationCurve curve)
        {
            yield return curve.Curve.GetEndPoint(0);
            yield return curve.Curve.GetEndPoint(1);
        }

        foreach (var connector in OwnConnectorManager?.Items ?? Enumerable.Empty<Connector>())
            yield return connector.Origin;
    }
}
