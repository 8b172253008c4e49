using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace FennoLio.Utils.Selection;

/// <summary>
/// Lets the user pick the elements that pass the predicate, or any element without one.
/// </summary>
public class ElementSelectionFilter(Func<Element, bool>? validateElement) : ISelectionFilter
{
    private readonly Func<Element, bool>? _validateElement = validateElement;

    public bool AllowElement(Element element)
    {
        return _validateElement?.Invoke(element) ?? true;
    }

    public bool AllowReference(Reference reference, XYZ position)
    {
        // Only whole elements are picked, never parts of their geometry.
        return false;
    }
}
