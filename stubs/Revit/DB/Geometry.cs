// Stand-in for the Revit API (RevitAPI.dll): geometry objects (curves, lines, planes, solids, faces) and references.
using System.Collections;

namespace Autodesk.Revit.DB;

/// <summary>Base of every geometry object.</summary>
public abstract class GeometryObject
{
}

/// <summary>A bound curve.</summary>
public abstract class Curve : GeometryObject
{
    /// <summary>The reference the curve was picked through; null for created curves.</summary>
    public Reference Reference { get; internal set; }

    public abstract double Length { get; }

    /// <summary>End point 0 (start) or 1 (end).</summary>
    public abstract XYZ GetEndPoint(int index);

    /// <summary>The shortest distance from <paramref name="point"/> to the bound curve.</summary>
    public abstract double Distance(XYZ point);

    internal abstract Curve CreateTransformed(Transform transform);
}

/// <summary>A straight bound segment.</summary>
public class Line : Curve
{
    /// <summary>Revit's shortest allowed curve, in feet.</summary>
    private const double ShortCurveTolerance = 0.00256;

    private readonly XYZ _start;
    private readonly XYZ _end;

    private Line(XYZ start, XYZ end)
    {
        _start = start;
        _end = end;
    }

    /// <summary>Throws <see cref="Exceptions.ArgumentException"/> when the points are closer than Revit's short curve tolerance.</summary>
    public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
    {
        if (endpoint1.DistanceTo(endpoint2) < ShortCurveTolerance)
            throw new Exceptions.ArgumentException("Curve length is too small for Revit's tolerance.");
        return new Line(endpoint1, endpoint2);
    }

    internal XYZ Direction => (_end - _start).Normalize();

    public override double Length => _start.DistanceTo(_end);

    public override XYZ GetEndPoint(int index) => index switch
    {
        0 => _start,
        1 => _end,
        _ => throw new ArgumentOutOfRangeException(nameof(index))
    };

    public override double Distance(XYZ point)
    {
        var segment = _end - _start;
        var t = Math.Clamp((point - _start).DotProduct(segment) / segment.DotProduct(segment), 0, 1);
        return point.DistanceTo(_start + segment * t);
    }

    internal override Curve CreateTransformed(Transform transform) =>
        new Line(transform.OfPoint(_start), transform.OfPoint(_end));
}

/// <summary>A loop of curves.</summary>
public class CurveLoop : IEnumerable<Curve>
{
    private readonly List<Curve> _curves;

    private CurveLoop(IEnumerable<Curve> curves) => _curves = curves.ToList();

    public static CurveLoop Create(IList<Curve> curves) => new(curves);

    public IEnumerator<Curve> GetEnumerator() => _curves.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

/// <summary>A plane through an origin, spanned by XVec and YVec.</summary>
public class Plane
{
    private Plane(XYZ origin, XYZ xVec, XYZ yVec)
    {
        Origin = origin;
        XVec = xVec.Normalize();
        YVec = yVec.Normalize();
        Normal = XVec.CrossProduct(YVec).Normalize();
    }

    public static Plane CreateByOriginAndBasis(XYZ origin, XYZ basisX, XYZ basisY) => new(origin, basisX, basisY);

    public bool IsValidObject => true;
    public XYZ Origin { get; }
    public XYZ XVec { get; }
    public XYZ YVec { get; }
    public XYZ Normal { get; }
}

/// <summary>A solid: the profile loops swept along a direction.</summary>
public class Solid : GeometryObject
{
    internal Solid(IList<CurveLoop> profileLoops, XYZ extrusionDir, double extrusionDist)
    {
        ProfileLoops = profileLoops.ToList();
        ExtrusionDirection = extrusionDir;
        ExtrusionDistance = extrusionDist;
    }

    internal IReadOnlyList<CurveLoop> ProfileLoops { get; }
    internal XYZ ExtrusionDirection { get; }
    internal double ExtrusionDistance { get; }
}

/// <summary>A face of a geometry.</summary>
public class Face : GeometryObject
{
}

/// <summary>A collection of geometry objects.</summary>
public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
{
    private readonly List<GeometryObject> _objects;

    public GeometryElement(IEnumerable<GeometryObject> objects) => _objects = objects.ToList();

    public IEnumerator<GeometryObject> GetEnumerator() => _objects.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

/// <summary>A placed copy of a symbol's geometry.</summary>
public class GeometryInstance : GeometryObject
{
    private readonly GeometryElement _geometry;

    public GeometryInstance(GeometryElement geometry) => _geometry = geometry;

    public GeometryElement GetInstanceGeometry() => _geometry;
}

public static class GeometryCreationUtilities
{
    public static Solid CreateExtrusionGeometry(IList<CurveLoop> profileLoops, XYZ extrusionDir, double extrusionDist) =>
        new(profileLoops, extrusionDir, extrusionDist);
}

/// <summary>A reference to an element, or to a geometry object of it, picked at a point.</summary>
public class Reference
{
    public Reference(Element element, GeometryObject geometryObject = null, XYZ globalPoint = null)
    {
        ElementId = element.Id;
        GeometryObject = geometryObject;
        GlobalPoint = globalPoint;
        if (geometryObject is Curve curve)
            curve.Reference = this;
    }

    public ElementId ElementId { get; }
    public XYZ GlobalPoint { get; }
    internal GeometryObject GeometryObject { get; }
}
