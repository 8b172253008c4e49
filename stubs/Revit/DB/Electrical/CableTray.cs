// Stand-in for the Revit API (RevitAPI.dll): Autodesk.Revit.DB.Electrical cable trays and their types.
namespace Autodesk.Revit.DB.Electrical;

/// <summary>
/// A cable tray along a line. Connector 0 sits at the start and connector 1 at the end, each with
/// BasisZ pointing out of the tray; they follow the location curve.
/// </summary>
public class CableTray : Element
{
    private readonly ElementId _typeId;

    private CableTray(Document document, ElementId typeId, Line curve) : base(document)
    {
        _typeId = typeId;
        Category = Category.GetCategory(document, BuiltInCategory.OST_CableTray);
        Location = new LocationCurve(curve);
        _ = new Connector(this, 0, EndSystem(curve, 0));
        _ = new Connector(this, 1, EndSystem(curve, 1));
    }

    /// <summary>A cable tray of the type from <paramref name="startPoint"/> to <paramref name="endPoint"/>.</summary>
    public static CableTray Create(Document document, ElementId cableTrayType, XYZ startPoint, XYZ endPoint, ElementId levelId) =>
        document.GetElement(cableTrayType) is CableTrayType
            ? new CableTray(document, cableTrayType, Line.CreateBound(startPoint, endPoint))
            : throw new Exceptions.ArgumentException("The type is not a cable tray type of this document.");

    public ConnectorManager ConnectorManager { get; } = new();

    public override ElementId GetTypeId() => _typeId;

    internal override ConnectorManager OwnConnectorManager => ConnectorManager;

    /// <summary>Moves the end connectors onto the ends of the location curve.</summary>
    internal void AlignConnectors()
    {
        var curve = ((LocationCurve)Location).Curve;
        foreach (var connector in ConnectorManager.Items.Where(c => c.Id is 0 or 1))
        {
            var system = connector.CoordinateSystem;
            var target = EndSystem(curve, connector.Id);
            // Keep the connector's roll when the direction is unchanged.
            connector.Place(system.BasisZ.IsAlmostEqualTo(target.BasisZ) ? new Transform(system) { Origin = target.Origin } : target);
        }
    }

    private static Transform EndSystem(Curve curve, int end)
    {
        var start = curve.GetEndPoint(0);
        var finish = curve.GetEndPoint(1);
        var basisZ = (end == 0 ? start - finish : finish - start).Normalize();
        var basisX = basisZ.CrossProduct(XYZ.BasisZ);
        basisX = basisX.GetLength() < 1e-9 ? XYZ.BasisX : basisX.Normalize();
        var system = Transform.CreateTranslation(end == 0 ? start : finish);
        system.BasisX = basisX;
        system.BasisY = basisZ.CrossProduct(basisX);
        system.BasisZ = basisZ;
        return system;
    }
}

/// <summary>A cable tray type, with or without fittings.</summary>
public class CableTrayType : ElementType
{
    public CableTrayType(Document document, string name, bool isWithFitting) : base(document, name)
    {
        IsWithFitting = isWithFitting;
        FamilyName = isWithFitting ? "Cable Tray with Fittings" : "Cable Tray without Fittings";
        Category = Category.GetCategory(document, BuiltInCategory.OST_CableTray);
    }

    public bool IsWithFitting { get; }

    protected override ElementType CreateSibling(string name) => new CableTrayType(Document, name, IsWithFitting);
}
