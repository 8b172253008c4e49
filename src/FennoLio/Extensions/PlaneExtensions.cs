using Autodesk.Revit.DB;
using Nice3point.Revit.Extensions;

namespace FennoLio.Extensions;

/// <summary>
/// Provides extension methods for <see cref="Plane"/> objects in Revit.
/// </summary>
public static class PlaneExtensions
{
    /// <summary>
    /// Converts a <see cref="Plane"/> into a rectangular <see cref="Solid"/> for visualization or analysis.
    /// </summary>
    /// <param name="plane">The base plane to be converted.</param>
    /// <param name="doc">The active Revit document.</param>
    /// <param name="height">The size (in model units) of the rectangle drawn on the plane.</param>
    /// <returns>
    /// A <see cref="Solid"/> representing a rectangular region aligned to the plane,
    /// or <c>null</c> if the plane is null or invalid.
    /// </returns>
    /// <remarks>
    /// The rectangle is centered on the plane's origin and extruded along the plane’s normal vector by 0.1 mm.
    /// </remarks>
    public static Solid? ToSolid(this Plane plane, Document doc, int height = 3)
    {
        // A null plane, or one whose underlying object is no longer valid, returns null instead of
        // throwing.
        if (plane is not {IsValidObject: true}) return null;

        var dir1 = plane.XVec;
        var dir2 = plane.YVec;

        // Corners lie on the plane's X and Y axes: p1 (+X,+Y), p2 (-X,+Y), p3 (+X,-Y), p4 (-X,-Y).
        var p1 = plane.Origin.MoveAlongVector(dir1, height/2.0).MoveAlongVector(dir2, height/2.0);
        var p2 = plane.Origin.MoveAlongVector(dir1, -height/2.0).MoveAlongVector(dir2, height/2.0);
        var p3 = plane.Origin.MoveAlongVector(dir1, height/2.0).MoveAlongVector(dir2, -height/2.0);
        var p4 = plane.Origin.MoveAlongVector(dir1, -height/2.0).MoveAlongVector(dir2, -height/2.0);

        // The lines walk p1→p3→p4→p2→p1 around the rectangle. CurveLoop.Create needs each line to
        // start where the previous one ends, and going corner to corner keeps the loop from
        // crossing itself.
        var line1 = Line.CreateBound(p1, p3);
        var line2 = Line.CreateBound(p3, p4);
        var line3 = Line.CreateBound(p4, p2);
        var line4 = Line.CreateBound(p2, p1);

        var loop = CurveLoop.Create(
            new List<Curve>
            {
                line1,
                line2,
                line3,
                line4
            });
        // FromMillimeters converts 0.1 mm to Revit's internal feet. The extrusion grows along the
        // plane normal from the rectangle, so the solid sits on one side of the plane only.
        return GeometryCreationUtilities.CreateExtrusionGeometry(
            [loop],
            plane.Normal,
            0.1.FromMillimeters());
    }
}
