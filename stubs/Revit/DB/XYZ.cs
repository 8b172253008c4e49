// Stand-in for the Revit API (RevitAPI.dll): Autodesk.Revit.DB.XYZ, a point or vector in feet.
namespace Autodesk.Revit.DB;

/// <summary>
/// An immutable 3D point or vector. A class with reference equality: it has no == operator.
/// </summary>
public class XYZ
{
    public XYZ(double x, double y, double z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    public double X { get; }
    public double Y { get; }
    public double Z { get; }

    public static XYZ Zero => new(0, 0, 0);
    public static XYZ BasisX => new(1, 0, 0);
    public static XYZ BasisY => new(0, 1, 0);
    public static XYZ BasisZ => new(0, 0, 1);

    public double GetLength() => Math.Sqrt(X * X + Y * Y + Z * Z);

    public double DistanceTo(XYZ source) => (this - source).GetLength();

    public double DotProduct(XYZ source) => X * source.X + Y * source.Y + Z * source.Z;

    internal XYZ CrossProduct(XYZ source) =>
        new(Y * source.Z - Z * source.Y, Z * source.X - X * source.Z, X * source.Y - Y * source.X);

    /// <summary>True when the two points lie within 1e-9 of each other.</summary>
    public bool IsAlmostEqualTo(XYZ source) => IsAlmostEqualTo(source, 1e-9);

    /// <summary>True when the two points lie within <paramref name="tolerance"/> of each other.</summary>
    public bool IsAlmostEqualTo(XYZ source, double tolerance) => DistanceTo(source) <= tolerance;

    /// <summary>The unsigned angle between the two vectors, from 0 to π.</summary>
    public double AngleTo(XYZ source)
    {
        var lengths = GetLength() * source.GetLength();
        if (lengths == 0)
            return 0;
        return Math.Acos(Math.Clamp(DotProduct(source) / lengths, -1, 1));
    }

    /// <summary>The unit vector of this direction; the zero vector stays zero.</summary>
    public XYZ Normalize()
    {
        var length = GetLength();
        return length == 0 ? Zero : this / length;
    }

    public XYZ Negate() => new(-X, -Y, -Z);

    public static XYZ operator +(XYZ left, XYZ right) => new(left.X + right.X, left.Y + right.Y, left.Z + right.Z);

    public static XYZ operator -(XYZ left, XYZ right) => new(left.X - right.X, left.Y - right.Y, left.Z - right.Z);

    public static XYZ operator *(XYZ left, double value) => new(left.X * value, left.Y * value, left.Z * value);

    public static XYZ operator /(XYZ left, double value) => new(left.X / value, left.Y / value, left.Z / value);

    public override string ToString() => $"({X}, {Y}, {Z})";
}
