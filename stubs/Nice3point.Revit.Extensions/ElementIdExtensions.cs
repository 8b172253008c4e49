// Stand-in for Nice3point.Revit.Extensions: ElementIdExtensions, helpers on Autodesk.Revit.DB.ElementId.
using Autodesk.Revit.DB;

namespace Nice3point.Revit.Extensions;

/// <summary>
/// Helpers on element ids.
/// </summary>
public static class ElementIdExtensions
{
    /// <summary>
    /// True when the id is the id of this built-in category.
    /// </summary>
    public static bool AreEquals(this ElementId elementId, BuiltInCategory category) => elementId == new ElementId(category);
}
