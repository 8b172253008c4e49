using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Color = Autodesk.Revit.DB.Color;

namespace FennoLio.Extensions;

/// <summary>
/// Provides the extension methods for the <see cref="Solid"/> class.
/// </summary>
public static class SolidExtensions
{
    /// <summary>
    /// Visualizes the given <see cref="Solid"/> in the model by creating a generic model <see cref="DirectShape"/>
    /// in the specified document.
    /// </summary>
    /// <param name="solid">The solid to visualize.</param>
    /// <param name="doc">The document in which the visualization will be created.</param>
    /// <returns>The created <see cref="DirectShape"/>.</returns>
    /// <exception cref="ArgumentNullException">Thrown when <paramref name="solid"/> is null.</exception>
    public static DirectShape Visualize(this Solid solid, Document doc)
    {
        // A null solid throws. A valid one becomes a single-object DirectShape in the Generic
        // Models category.
        if (solid is not null)
        {
            return doc.CreateDirectShape(new List<GeometryObject>(1) { solid }, BuiltInCategory.OST_GenericModel);
        }

        throw new ArgumentNullException(nameof(solid));
    }
}
