using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using FennoLio.Constants;
using FennoLio.Core.Extensions;
using FennoLio.Utils.Selection;

namespace FennoLio.Extensions;

/// <summary>
/// Provides extension methods for <see cref="UIDocument"/>.
/// </summary>
public static class UIDocumentExtensions
{
    /// <summary>
    /// Prompts the user to select an element in the document based on the specified options and validation criteria.
    /// </summary>
    /// <param name="uiDocument">The <see cref="UIDocument"/> instance on which the element selection will be performed.</param>
    /// <param name="validateElement">A validation function to ensure that selected elements meet the required criteria.</param>
    /// <param name="pickElementOption">An implementation of <see cref="IPickElementsOption"/> defining options for element selection.</param>
    /// <returns>
    /// The <see cref="Element"/> selected by the user, which meets the validation criteria.
    /// Returns null if the selection is canceled or no elements meet the criteria.
    /// </returns>
    public static Element? PickElement(this UIDocument uiDocument, Func<Element, bool>? validateElement, IPickElementsOption pickElementOption)
    {
        uiDocument.ThrowIfNull("parameter");

        // Filtering, picking and cancel handling are all done by the option object. This method
        // only checks the document and forwards.
        return pickElementOption.PickElement(uiDocument, validateElement, true);
    }

    /// <summary>
    /// Prompts the user to select multiple elements in the document based on the specified options and validation criteria.
    /// </summary>
    /// <param name="uiDocument">The <see cref="UIDocument"/> instance on which the element selection will be performed.</param>
    /// <param name="validateElement">A validation function to ensure that selected elements meet the required criteria.</param>
    /// <param name="pickElementOption">An implementation of <see cref="IPickElementsOption"/> defining options for element selection.</param>
    /// <returns>
    /// A list of selected <see cref="Element"/> objects that meet the validation criteria.
    /// Returns an empty list if the selection is canceled or no elements meet the criteria.
    /// </returns>
    public static IList<Element> PickElements(this UIDocument uiDocument, Func<Element, bool>? validateElement, IPickElementsOption pickElementOption)
    {
        uiDocument.ThrowIfNull("parameter");
        return pickElementOption.PickElements(uiDocument, validateElement, true);
    }

    /// <summary>
    /// Retrieves selected elements from the Revit document, ensuring they are not null.
    /// </summary>
    /// <param name="uiDocument">The current instance of the <see cref="UIDocument"/>.</param>
    /// <param name="validateElement"> A predicate function used to validate selected elements. If null, no validation is performed.</param>
    /// <returns> A list of selected elements. Returns an empty list if no elements are selected.</returns>
    /// <exception cref="ArgumentNullException">Thrown when the uiDocument parameter is null.</exception>
    /// <exception cref="InvalidOperationException">Thrown when the document is null.</exception>
    public static IList<Element> GetSelectedElements(this UIDocument uiDocument, Func<Element, bool>? validateElement = null)
    {
        if (uiDocument is null)
        {
            throw new ArgumentNullException(nameof(uiDocument));
        }

        // The document is checked separately so a missing document is reported apart from a null
        // UIDocument.
        var document = uiDocument.Document;
        if (document is null)
        {
            throw new InvalidOperationException("The UIDocument's Document property is null.");
        }

        var elements = new List<Element>();
        // Elements keep the selection's id order. An empty selection gives an empty list.
        elements.AddRange(uiDocument.Selection.GetElementIds().Select(document.GetElement));

        IList<Element> selectedElements = elements;
        // Without a predicate, the selection is returned unfiltered.
        if (validateElement is not null)
        {
            var validateElements = new List<Element>();
            // Filtering builds a new list and keeps the selection order. If nothing passes, the
            // list is empty.
            validateElements.AddRange(selectedElements.Where(validateElement));
            selectedElements = validateElements;
        }

        return selectedElements;
    }
}
