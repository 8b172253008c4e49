// Stand-in for the Revit API (RevitAPI.dll): Autodesk.Revit.DB.Transform, an origin with three basis vectors.
namespace Autodesk.Revit.DB;

/// <summary>
/// A coordinate system: an origin and the X, Y and Z basis vectors.
/// </summary>
public class Transform
{
    private Transform(XYZ origin, XYZ basisX, XYZ basisY, XYZ basisZ)
    {
        Origin = origin;
        BasisX = basisX;
        BasisY = basisY;
        BasisZ = basisZ;
    }

    /// <summary>Copies <paramref name="source"/>.</summary>
    public Transform(Transform source) : this(source.Origin, source.BasisX, source.BasisY, source.BasisZ)
    {
    }

    public static Transform Identity => new(XYZ.Zero, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ);

    public XYZ Origin { get; set; }
    public XYZ BasisX { get; set; }
    public XYZ BasisY { get; set; }
    public XYZ BasisZ { get; set; }

    /// <summary>The basis vector 0 (X), 1 (Y) or 2 (Z).</summary>
    public XYZ get_Basis(int index) => index switch
    {
        0 => BasisX,
        1 => BasisY,
        2 => BasisZ,
        _ => throw new ArgumentOutOfRangeException(nameof(index))
    };

    public static Transform CreateTranslation(XYZ vector) => new(vector, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ);

    /// <summary>A rotation by <paramref name="angle"/> radians about the axis through <paramref name="origin"/>.</summary>
    internal static Transform CreateRotationAtPoint(XYZ axis, double angle, XYZ origin)
    {
        var k = axis.Normalize();
        var cos = Math.Cos(angle);
        var sin = Math.Sin(angle);
        XYZ Rotate(XYZ v) => v * cos + k.CrossProduct(v) * sin + k * (k.DotProduct(v) * (1 - cos));
        return new Transform(origin - Rotate(origin), Rotate(XYZ.BasisX), Rotate(XYZ.BasisY), Rotate(XYZ.BasisZ));
    }

    internal XYZ OfVector(XYZ vector) => BasisX * vector.X + BasisY * vector.Y + BasisZ * vector.Z;

    internal XYZ OfPoint(XYZ point) => Origin + OfVector(point);

    /// <summary>This transform applied after <paramref name="right"/>.</summary>
    internal Transform Multiply(Transform right) =>
        new(OfPoint(right.Origin), OfVector(right.BasisX), OfVector(right.BasisY), OfVector(right.BasisZ));
}
