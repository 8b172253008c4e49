// Stand-in for the Revit API (RevitAPIUI.dll): Autodesk.Revit.UI.UIDocument, a document open in the UI.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI;

/// <summary>A document open in the UI, with its selection.</summary>
public class UIDocument
{
    public UIDocument(Document document)
    {
        Document = document;
        Selection = new Autodesk.Revit.UI.Selection.Selection(document);
    }

    public Document Document { get; }

    public Autodesk.Revit.UI.Selection.Selection Selection { get; }

    /// <summary>Brings the elements into view; throws when one is not in the document.</summary>
    public void ShowElements(ICollection<ElementId> elementIds)
    {
        if (elementIds.Any(id => Document.GetElement(id) is null))
            throw new Exceptions.ArgumentException("An element to show is not in the document.");
    }

    public void RefreshActiveView()
    {
        // The stand-in draws nothing, so there is no view to redraw.
    }

    /// <summary>A family type of this document can be placed.</summary>
    public bool CanPlaceElementType(ElementType type) => type is FamilySymbol && type.Document == Document && type.IsValidObject;

    /// <summary>
    /// The user places one instance of the symbol (at the origin) and then presses Esc, which
    /// throws <see cref="Exceptions.OperationCanceledException"/>.
    /// </summary>
    public void PromptForFamilyInstancePlacement(FamilySymbol familySymbol) =>
        PromptForFamilyInstancePlacement(familySymbol, new PromptForFamilyInstancePlacementOptions());

    public void PromptForFamilyInstancePlacement(FamilySymbol familySymbol, PromptForFamilyInstancePlacementOptions options)
    {
        if (!CanPlaceElementType(familySymbol))
            throw new Exceptions.ArgumentException("The family symbol cannot be placed in this document.");
        _ = new FamilyInstance(familySymbol, XYZ.Zero);
        throw new Exceptions.OperationCanceledException("The user ended the placement.");
    }
}

/// <summary>Options of an interactive family instance placement.</summary>
public class PromptForFamilyInstancePlacementOptions
{
}
