using Autodesk.Revit.DB;

namespace FennoLio.Extensions;

/// <summary>
/// Extension methods for working with geometry-related operations in Autodesk Revit.
/// </summary>
public static class GeometryExtensions
{
    /// <summary>
    /// Retrieves the solids from a GeometryElement that are part of a GeometryInstance.
    /// </summary>
    /// <param name="geometry">The GeometryElement from which to extract solids.</param>
    /// <returns>An enumerable collection of solids found in the GeometryElement.</returns>
    /// <remarks>
    /// This method is useful for extracting solid geometry from Revit family instances or blocks.
    /// </remarks>
    public static IEnumerable<Solid> GetSolids(this GeometryElement? geometry)
    {
        // A null geometry yields an empty sequence rather than throwing.
        if (geometry == null) yield break;

        // Get the first geometry object
        var firstObject = geometry?.FirstOrDefault();

        // Check if the geometry contains a GeometryInstance
        if (firstObject is not GeometryInstance geometryInstance)
            yield break;

        // Get the instance geometry and filter for solids
        var instanceGeometry = geometryInstance.GetInstanceGeometry();

        // Non-solid objects such as curves or points inside the instance are skipped.
        foreach (var geomObject in instanceGeometry)
            if (geomObject is Solid solid)
                yield return solid;
    }
}
