using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Color = Autodesk.Revit.DB.Color;

namespace FennoLio.Extensions;

/// <summary>
/// Provides extension methods to simplify common operations with <see cref="Transform"/> in Revit.
/// </summary>
public static class TransformExtensions
{
    /// <summary>
    /// Visualizes the transformation axes (X, Y, Z) from the given <see cref="Transform"/> in the model view
    /// by creating colored lines in the specified document context.
    /// The colors are assigned in the following order: X-axis = Red, Y-axis = Green, Z-axis = Blue.
    /// </summary>
    /// <param name="transform">The transformation to visualize.</param>
    /// <param name="doc">The document in which the visualization will be created.</param>
    /// <param name="scale">A multiplier to scale the length of the axis lines. Default is 3.</param>
    /// <exception cref="ArgumentNullException">Thrown when <paramref name="transform"/> or <paramref name="doc"/> is null.</exception>
    /// <remarks>
    /// This method visualizes the basis vectors of a transformation (X, Y, Z) by drawing lines 
    /// originating from the transformation's origin. The colors are assigned as follows:
    /// X-axis: Red, Y-axis: Green, Z-axis: Blue. This can help in debugging or understanding 
    /// how a geometric transformation affects orientation.
    /// </remarks>
    public static void Visualize(this Transform transform, Document doc, double scale = 3)
    {
        if (transform is null)
        {
            throw new ArgumentNullException(nameof(transform));
        }

        if (doc is null)
        {
            throw new ArgumentNullException(nameof(doc));
        }

        // The order must stay red, green, blue, because Zip pairs the colors by index with the X,
        // Y and Z bases.
        var colors = new List<Color>
        {
            new(byte.MaxValue, 0, 0),
            new(0, 128, 0),
            new(70, 65, 240)
        };

        // get_Basis(0..2) gives BasisX, BasisY and BasisZ. With unit bases and scale 3, each line
        // runs 3 internal units from Origin. A scale of 0 gives a zero-length line, which
        // Line.CreateBound rejects.
        var lineColorPairs = Enumerable.Range(0, 3)
            .Select(transform.get_Basis)
            .Select(x => Line.CreateBound(transform.Origin, transform.Origin + x * scale))
            .Zip(colors, (line, color) => (line, color))
            .ToList();

        foreach (var (line, color) in lineColorPairs)
        {
            // Each axis becomes its own DirectShape so it can carry its own color override.
            var directShape = doc.CreateDirectShape(new List<GeometryObject>(1) { line });
            var overrideSettings = new OverrideGraphicSettings();

            overrideSettings.SetProjectionLineColor(color);
            overrideSettings.SetProjectionLineWeight(4);

            // Overrides apply only to the active view. The lines show with default graphics in
            // other views.
            doc.ActiveView.SetElementOverrides(directShape.Id, overrideSettings);
        }
    }
}
