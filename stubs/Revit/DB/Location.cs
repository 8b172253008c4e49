// Stand-in for the Revit API (RevitAPI.dll): element locations (a point or a curve).
namespace Autodesk.Revit.DB;

/// <summary>Where an element sits.</summary>
public abstract class Location
{
    /// <summary>The element this location belongs to.</summary>
    internal Element Owner { get; set; }

    /// <summary>Moves or rotates the location without notifying the owner.</summary>
    internal abstract void Apply(Transform transform);
}

/// <summary>A point location.</summary>
public class LocationPoint : Location
{
    public LocationPoint(XYZ point) => Point = point;

    public XYZ Point { get; private set; }

    internal override void Apply(Transform transform) => Point = transform.OfPoint(Point);
}

/// <summary>A curve location. Setting the curve moves the element (a cable tray's end connectors follow).</summary>
public class LocationCurve : Location
{
    private Curve _curve;

    public LocationCurve(Curve curve) => _curve = curve;

    public Curve Curve
    {
        get => _curve;
        set
        {
            _curve = value;
            if (Owner is Electrical.CableTray cableTray)
                cableTray.AlignConnectors();
        }
    }

    internal override void Apply(Transform transform) => _curve = _curve.CreateTransformed(transform);
}
