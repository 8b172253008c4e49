using System;
using Autodesk.Revit.DB;
using FennoLio.Core.Common.ValueObjects;

namespace FennoLio.Extensions;

/// <summary>
/// Vector helpers for <see cref="XYZ"/>. Comparisons use the same 1e-9 tolerance as
/// XYZ.IsAlmostEqualTo.
/// </summary>
public static class XYZExtensions
{
    private const double Tolerance = 1e-9;

    /// <summary>
    /// A new point moved by distance along the direction, whose length does not matter. A negative
    /// distance moves against the direction.
    /// </summary>
    public static XYZ MoveAlongVector(this XYZ point, XYZ direction, double distance)
    {
        if (point is null)
        {
            throw new ArgumentNullException(nameof(point));
        }

        if (direction is null)
        {
            throw new ArgumentNullException(nameof(direction));
        }

        return point + direction.Normalize() * distance;
    }

    /// <summary>
    /// The quadrant of the vector's projection on the XY plane, counted anticlockwise from +X: 1
    /// (X ≥ 0, Y ≥ 0), 2 (X &lt; 0, Y ≥ 0), 3 (X &lt; 0, Y &lt; 0) and 4 (X ≥ 0, Y &lt; 0). Values
    /// within the tolerance of zero count as zero.
    /// </summary>
    public static int GetQuadrant(this XYZ vector)
    {
        if (vector is null)
        {
            throw new ArgumentNullException(nameof(vector));
        }

        var xNegative = vector.X < -Tolerance;
        var yNegative = vector.Y < -Tolerance;

        return (xNegative, yNegative) switch
        {
            (false, false) => 1,
            (true, false) => 2,
            (true, true) => 3,
            (false, true) => 4
        };
    }

    /// <summary>
    /// How the directions relate: Equals or Opposite when parallel, Parpendicular when at right
    /// angles, otherwise Positive for an acute and Negative for an obtuse angle. A zero-length
    /// vector gives Undefined.
    /// </summary>
    public static VectorRelation RelationToVector(this XYZ vector, XYZ other)
    {
        if (vector is null)
        {
            throw new ArgumentNullException(nameof(vector));
        }

        if (other is null)
        {
            throw new ArgumentNullException(nameof(other));
        }

        var lengths = vector.GetLength() * other.GetLength();
        if (lengths < Tolerance)
        {
            return VectorRelation.Undefined;
        }

        var cosine = vector.DotProduct(other) / lengths;

        if (Math.Abs(cosine - 1) < Tolerance) return VectorRelation.Equals;
        if (Math.Abs(cosine + 1) < Tolerance) return VectorRelation.Opposite;
        if (Math.Abs(cosine) < Tolerance) return VectorRelation.Parpendicular;

        return cosine > 0 ? VectorRelation.Positive : VectorRelation.Negative;
    }

    /// <summary>
    /// A bound line from origin to origin + vector, so it has the vector's length and direction.
    /// </summary>
    public static Curve ToCurve(this XYZ vector, XYZ origin)
    {
        if (vector is null)
        {
            throw new ArgumentNullException(nameof(vector));
        }

        if (origin is null)
        {
            throw new ArgumentNullException(nameof(origin));
        }

        return Line.CreateBound(origin, origin + vector);
    }
}
