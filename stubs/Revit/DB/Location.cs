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

/// <summary>A point location. Moving it moves the owner's connectors along.</summary>
public class LocationPoint : Location
{
    private XYZ _point;

    public LocationPoint(XYZ point) => _point = point;

    public XYZ Point
    {
        get => _point;
        set
        {
            var delta = value - _point;
            _point = value;
            Owner?.ApplyToConnectors(Transform.CreateTranslation(delta));
        }
    }

    internal override void Apply(Transform transform) => _point = transform.OfPoint(_point);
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
