using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace FennoLio.Extensions;

/// <summary>
/// Provides extension methods for working with Revit FamilySymbol instances.
/// </summary>
public static class FamilySymbolExtensions
{
    /// <summary>
    /// Creates a new instance of the specified family symbol at a given location and level.
    /// </summary>
    /// <param name="symbol">The FamilySymbol to create an instance from</param>
    /// <param name="level">The Level where the new instance will be created</param>
    /// <param name="location">Optional location point for the new instance. If null, creates at XYZ.Zero</param>
    /// <param name="hideInView">If true, hides the newly created instance in the current view</param>
    /// <returns>The newly created FamilyInstance</returns>
    /// <exception cref="ArgumentNullException">Thrown when symbol, its document or level is null</exception>
    /// <remarks>
    /// This method activates the symbol if not already active before creating the instance.
    /// The instance is created with StructuralType.NonStructural by default.
    /// </remarks>
    public static FamilyInstance CreateInstance(this FamilySymbol symbol, Level level, XYZ? location = null, bool hideInView = false)
    {
        // The symbol is checked before its Document is read, so a null symbol reports as an
        // argument error rather than a null reference.
        if (symbol == null)
            throw new ArgumentNullException(nameof(symbol));

        var doc = symbol.Document;
        if (doc == null)
            throw new ArgumentNullException(nameof(doc));

        if (level == null)
            throw new ArgumentNullException(nameof(level));

        // Create with default coordinates if not given
        location ??= XYZ.Zero;

        // Ensure the symbol is active
        if (!symbol.IsActive)
            symbol.Activate();

        // A point-based placement on the given level, always non-structural regardless of the
        // family's category.
        var instance = doc.Create.NewFamilyInstance(location, symbol, level, StructuralType.NonStructural);

        // Optionally hide in current view
        if (hideInView)
        {
            // Only the document's active view is affected. The instance stays visible in every
            // other view.
            var view = doc.ActiveView;
            // HideElements rejects elements that cannot be hidden. Skipping already hidden ones
            // avoids a redundant call.
            if (!instance.IsHidden(view) && instance.CanBeHidden(view))
            {
                view.HideElements(new List<ElementId> { instance.Id });
            }
        }

        return instance;
    }
}
