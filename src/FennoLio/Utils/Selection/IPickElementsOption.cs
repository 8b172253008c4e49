using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace FennoLio.Utils.Selection;

/// <summary>
/// How the user picks elements: where from and with what filter. validateElement limits what can
/// be picked; null allows every element.
/// </summary>
public interface IPickElementsOption
{
    /// <summary>
    /// With handleCancel, a cancelled pick gives null; otherwise the cancel exception propagates.
    /// </summary>
    Element? PickElement(UIDocument uiDocument, Func<Element, bool>? validateElement, bool handleCancel);

    /// <summary>
    /// With handleCancel, a cancelled pick gives an empty list; otherwise the cancel exception
    /// propagates.
    /// </summary>
    IList<Element> PickElements(UIDocument uiDocument, Func<Element, bool>? validateElement, bool handleCancel);
}
