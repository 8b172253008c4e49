/*
 * Runs Revit's interactive element pick on the UI document, with ElementSelectionFilter applying
 * validateElement to each candidate, then resolves each picked reference to an element of that
 * same document. A user cancel turns into null or an empty list only when handleCancel is set;
 * otherwise Revit's cancel exception reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using OperationCanceledException = Autodesk.Revit.Exceptions.OperationCanceledException;

namespace FennoLio.Utils.Selection;

/// <summary>
/// Picks elements of the UI document's own document; the selection filter applies validateElement
/// while the user picks.
/// </summary>
public class CurrentDocumentPickElementsOption : IPickElementsOption
{
    public Element? PickElement(UIDocument uiDocument, Func<Element, bool>? validateElement, bool handleCancel)
    {
        try
        {
            var reference = uiDocument.Selection.PickObject(ObjectType.Element, new ElementSelectionFilter(validateElement));
            return uiDocument.Document.GetElement(reference.ElementId);
        }
        catch (OperationCanceledException) when (handleCancel)
        {
            return null;
        }
    }

    public IList<Element> PickElements(UIDocument uiDocument, Func<Element, bool>? validateElement, bool handleCancel)
    {
        try
        {
            // References whose id no longer resolves to an element are dropped, so the list can be
            // shorter than the pick.
            return uiDocument.Selection.PickObjects(ObjectType.Element, new ElementSelectionFilter(validateElement))
                .Select(reference => uiDocument.Document.GetElement(reference.ElementId))
                .Where(element => element is not null)
                .ToList();
        }
        catch (OperationCanceledException) when (handleCancel)
        {
            return new List<Element>();
        }
    }
}
