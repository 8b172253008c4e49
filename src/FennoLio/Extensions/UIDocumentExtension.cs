using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using Nice3point.Revit.Toolkit;
using OperationCanceledException = Autodesk.Revit.Exceptions.OperationCanceledException;

namespace FennoLio.Extensions;

/// <summary>
/// Placement helpers. The Place methods throw when the type is not a placeable FamilySymbol, and
/// the Try methods return quietly. Both swallow only the user's cancel.
/// </summary>
public static class UIDocumentExtension
{
    /// <summary>
    /// Place new Type on Model View.
    /// </summary>
    /// <param name="uiDoc">The <see cref="UIDocument"/>.</param>
    /// <param name="type">The <see cref="ElementType"/> to place.</param>
    public static void PlaceFamilyType(this UIDocument uiDoc, ElementType type)
    {
        // Only a FamilySymbol can be prompted for placement. Any other ElementType is rejected
        // before the prompt.
        if (type is not FamilySymbol familySymbol)
        {
            throw new InvalidOperationException("Family symbol is not found");
        }

        PlaceFamilySymbol(uiDoc, familySymbol);
    }
    
    /// <summary>
    /// Place new Type on Model View.
    /// </summary>
    /// <param name="uiDoc">The <see cref="UIDocument"/>.</param>
    /// <param name="type">The <see cref="ElementType"/> to place.</param>
    /// <param name="options">Advanced placement options for tagging a newly placed element.</param>
    public static void PlaceFamilyType(this UIDocument uiDoc, ElementType type, Action<PromptForFamilyInstancePlacementOptions> options)
    {
        if (type is not FamilySymbol familySymbol)
        {
            throw new InvalidOperationException("Family symbol is not found");
        }

        PlaceFamilySymbol(uiDoc, familySymbol, options);
    }
    
    /// <summary>
    /// Place new Symbol on Model View.
    /// </summary>
    /// <param name="uiDoc">The <see cref="UIDocument"/>.</param>
    /// <param name="symbol">The <see cref="FamilySymbol"/> to place.</param>
    public static void PlaceFamilySymbol(this UIDocument uiDoc, FamilySymbol symbol)
    { 
        // Placeability is checked before the prompt, so an unplaceable symbol fails with this
        // message.
        if(!uiDoc.CanPlaceElementType(symbol))
        {
            throw new InvalidOperationException("Family symbol cannot be placed");
        }

        try
        {
            // The prompt keeps placing instances until the user presses Escape, which raises
            // OperationCanceledException. Catching it lets a cancel end normally.
            uiDoc.PromptForFamilyInstancePlacement(symbol);
        }
        catch (OperationCanceledException)
        {
            // Only handle operation canceled exceptions, allow other exceptions to propagate
        }
    }
    
    /// <summary>
    /// Place new Symbol on Model View.
    /// </summary>
    /// <param name="uiDoc">The <see cref="UIDocument"/>.</param>
    /// <param name="symbol">The <see cref="FamilySymbol"/> to place.</param>
    /// <param name="options">Advanced placement options for tagging a newly placed element.</param>
    public static void PlaceFamilySymbol(this UIDocument uiDoc, FamilySymbol symbol, Action<PromptForFamilyInstancePlacementOptions> options)
    { 
        if(!uiDoc.CanPlaceElementType(symbol))
        {
            throw new InvalidOperationException("Family symbol cannot be placed");
        }
        
        var promptOptions = new PromptForFamilyInstancePlacementOptions();
        // The callback fills a fresh options object before the prompt opens. An exception thrown
        // from it propagates and no prompt is shown.
        options.Invoke(promptOptions);

        try
        {
            uiDoc.PromptForFamilyInstancePlacement(symbol, promptOptions);
        }
        catch (OperationCanceledException)
        {
            // Only handle operation canceled exceptions, allow other exceptions to propagate
        }
    }

    /// <summary>
    /// Try place a new Type on Model View.
    /// </summary>
    /// <param name="uiDoc">The <see cref="UIDocument"/>.</param>
    /// <param name="type">The <see cref="ElementType"/> to place.</param>
    public static void TryPlaceFamilyType(this UIDocument uiDoc, ElementType type)
    {
        if (type is not FamilySymbol familySymbol)
        {
           // A type that is not a FamilySymbol is ignored without error.
           return;
        }

        TryPlaceFamilySymbol(uiDoc, familySymbol);
    }
    
    /// <summary>
    /// Place new Type on Model View.
    /// </summary>
    /// <param name="uiDoc">The <see cref="UIDocument"/>.</param>
    /// <param name="type">The <see cref="ElementType"/> to place.</param>
    /// <param name="options">Advanced placement options for tagging a newly placed element.</param>
    public static void TryPlaceFamilyType(this UIDocument uiDoc, ElementType type, Action<PromptForFamilyInstancePlacementOptions> options)
    {
        if (type is not FamilySymbol familySymbol)
        {
            return;
        }

        TryPlaceFamilySymbol(uiDoc, familySymbol, options);
    }

    /// <summary>
    /// Place new Symbol on Model View.
    /// </summary>
    /// <param name="uiDoc">The <see cref="UIDocument"/>.</param>
    /// <param name="symbol">The <see cref="FamilySymbol"/> to place.</param>
    public static void TryPlaceFamilySymbol(UIDocument uiDoc, FamilySymbol symbol)
    { 
        if(!uiDoc.CanPlaceElementType(symbol))
        {
            // An unplaceable symbol is skipped silently, unlike PlaceFamilySymbol.
            return;
        }

        try
        {
            uiDoc.PromptForFamilyInstancePlacement(symbol);
        }
        catch (OperationCanceledException)
        {
            // Only handle operation canceled exceptions, allow other exceptions to propagate
        }
    }
    
    /// <summary>
    /// Place new Symbol on Model View.
    /// </summary>
    /// <param name="uiDoc">The <see cref="UIDocument"/>.</param>
    /// <param name="symbol">The <see cref="FamilySymbol"/> to place.</param>
    /// <param name="options">Advanced placement options for tagging a newly placed element.</param>
    public static void TryPlaceFamilySymbol(UIDocument uiDoc, FamilySymbol symbol, Action<PromptForFamilyInstancePlacementOptions> options)
    { 
        if(!uiDoc.CanPlaceElementType(symbol))
        {
            return;
        }
        
        var promptOptions = new PromptForFamilyInstancePlacementOptions();
        options.Invoke(promptOptions);

        try
        {
            uiDoc.PromptForFamilyInstancePlacement(symbol, promptOptions);
        }
        catch (OperationCanceledException)
        {
            // Only handle operation canceled exceptions, allow other exceptions to propagate
        }
    }

    /// <summary>
    /// Helper function to show family instance in the Model View.
    /// </summary>
    /// <param name="intLink">The integer value of the element id to show.</param>
    public static void TryShowElementInActiveView(int intLink)
    {
        // An id equal to InvalidElementId is ignored before any document lookup.
        var id = new ElementId(intLink);
        if (id == ElementId.InvalidElementId)
            return;

        // Null when no document is active, in which case nothing happens.
        var uiDoc = Context.ActiveUiDocument;
        if (uiDoc is null)
            return;
        
        var element = uiDoc.Document.GetElement(id);
        // Ids that resolve to no valid element in the active document are ignored.
        if (element.IsValidAndNotNull() is false)
            return;

        var list = new List<ElementId>(1) { id };
        // The element is selected first, then ShowElements brings it into view, and the refresh
        // redraws the view.
        uiDoc.Selection.SetElementIds(list);
        uiDoc.ShowElements(list);
        uiDoc.RefreshActiveView();
    }
}
