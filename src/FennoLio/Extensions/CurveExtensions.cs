/*
 * Geometry helpers for Revit curves. A curve can be drawn as a DirectShape through the document
 * helper, a point can be placed by straight interpolation between the two endpoints, points can be
 * filtered by their distance to the curve, and a point can be moved along a line or tested for
 * lying on a line's extension. Methods that measure a distance or direction along the curve accept
 * only a Line; for other curves they return an empty list, return false or throw, depending on the
 * method. Each method checks its reference arguments for null before using them.
 */
using Autodesk.Revit.DB;
using FennoLio.Core.Extensions;
using Nice3point.Revit.Extensions;

namespace FennoLio.Extensions;

public static class CurveExtensions
{
    public static DirectShape Visualize(this Curve curve, Document doc)
    {
        curve.ThrowIfNull();
        doc.ThrowIfNull();

        // The single curve is wrapped in a one-item list and becomes the whole shape of a new
        // element in the helper's default Generic Model category.
        return doc.CreateDirectShape([curve]);
    }

    public static XYZ GetCurveSelectionPoint(this Curve curve)
    {
        curve.ThrowIfNull();
        // The check throws when the curve carries no Reference, so only curves that have a
        // Reference can report where they were picked.
        curve.Reference.ThrowIfNull();

        return curve.Reference.GlobalPoint;
    }

    public static XYZ GetPointOnCurve(this Curve curve, double ratio)
    {
        curve.ThrowIfNull();

        // The point lies on the straight chord between the endpoints, not along the curve itself.
        // For an arc it is therefore off the arc. For example, with ratio 0.25 between (0,0,0) and
        // (8,4,0) the result is (2,1,0). Ratios below 0 or above 1 extrapolate past the endpoints.
        var endPoint0 = curve.GetEndPoint(0);
        var endPoint1 = curve.GetEndPoint(1);

        var x = endPoint0.X + (endPoint1.X - endPoint0.X) * ratio;
        var y = endPoint0.Y + (endPoint1.Y - endPoint0.Y) * ratio;
        var z = endPoint0.Z + (endPoint1.Z - endPoint0.Z) * ratio;

        return new XYZ(x, y, z);
    }

    public static bool IsPointOnCurve(this Curve curve, XYZ point)
    {
        curve.ThrowIfNull();
        point.ThrowIfNull();

        // A point counts as on the curve when its distance rounds to zero under IsAlmostEqual's
        // tolerance, so points very close to the curve are also accepted.
        return curve.Distance(point).IsAlmostEqual(0);
    }

    public static IEnumerable<XYZ> GetPointsOnCurve(this Curve curve, IEnumerable<XYZ> points)
    {
        // This is an iterator, so these argument checks run only when the result is first
        // enumerated, not when the method is called.
        curve.ThrowIfNull();
        points.ThrowIfNullOrEmpty();

        foreach (var point in points)
        {
            if (curve.IsPointOnCurve(point))
            {
                yield return point;
            }
        }
    }

    /// <summary>
    /// Each distance is the length of the next segment, not an offset from the start. For a line
    /// from (0,0,0) to (10,0,0), [2, 3] gives (2,0,0) and (5,0,0). Once the running total passes
    /// the length, points fall beyond the end point.
    /// </summary>
    public static List<XYZ> GetCutPointsOnCurve(this Curve curve, List<double> distances)
    {
        curve.ThrowIfNull();
        distances.ThrowIfNullOrEmpty();

        var points = new List<XYZ>();

        // For a non-line curve the list comes back empty, even after the distances passed
        // validation.
        if (curve is not Line line)
        {
            return points;
        }

        var startPoint = line.GetEndPoint(0);
        var endPoint   = line.GetEndPoint(1);

        var curveLength        = line.Length;
        var accumulatedDistance = 0.0;

        foreach (var distance in distances)
        {
            accumulatedDistance += distance;
            var ratio = accumulatedDistance / curveLength;

            var x = startPoint.X + (endPoint.X - startPoint.X) * ratio;
            var y = startPoint.Y + (endPoint.Y - startPoint.Y) * ratio;
            var z = startPoint.Z + (endPoint.Z - startPoint.Z) * ratio;

            points.Add(new XYZ(x, y, z));
        }

        return points;
    }

    public static XYZ TranslatePoint(this Curve curve, XYZ point, double distance)
    {
        curve.ThrowIfNull();
        point.ThrowIfNull();

        if (curve is not Line line)
            throw new ArgumentException("The curve is not a valid line.", nameof(curve));

        var origin    = line.GetEndPoint(0);
        // The point moves along the unit direction from start to end, so distance is in model
        // units, a negative value moves it toward the start, and the point does not need to lie on
        // the line.
        var direction = (line.GetEndPoint(1) - origin).Normalize();

        return point + direction * distance;
    }

    public static bool CanExtend(this Curve curve, XYZ point)
    {
        curve.ThrowIfNull();
        point.ThrowIfNull();

        if (curve is not Line line)
            return false;

        var curveStart     = line.GetEndPoint(0);
        var curveEnd       = line.GetEndPoint(1);
        var curveDirection = (curveEnd - curveStart).Normalize();
        var fromStart      = point.DistanceTo(curveStart);
        var fromEnd        = point.DistanceTo(curveEnd);
        // The extended line runs from the endpoint farther from the point, so its direction
        // matches the original only when the point is collinear. For the line (0,0,0)-(10,0,0),
        // the point (12,0,0) gives start→(12,0,0), which is parallel, so the result is true. The
        // point (12,1,0) gives false. A collinear point inside the segment, such as (5,0,0), ties,
        // builds (5,0,0)→end, and also gives true.
        var extendedLine   = fromStart > fromEnd
            ? Line.CreateBound(curveStart, point)
            : Line.CreateBound(point, curveEnd);

        var extendedDirection = (extendedLine.GetEndPoint(1) - extendedLine.GetEndPoint(0)).Normalize();

        return extendedDirection.IsAlmostEqualTo(curveDirection);
    }
}
