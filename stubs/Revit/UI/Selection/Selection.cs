// Stand-in for the Revit API (RevitAPIUI.dll): Autodesk.Revit.UI.Selection, the selection and picking.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Selection;

/// <summary>What the user may pick.</summary>
public enum ObjectType
{
    Element
}

/// <summary>Decides which elements may be picked.</summary>
public interface ISelectionFilter
{
    bool AllowElement(Element elem);

    bool AllowReference(Reference reference, XYZ position);
}

/// <summary>
/// The selected elements of a document. Picking takes the preselected elements that pass the
/// filter; with none, the user has cancelled.
/// </summary>
public class Selection
{
    private readonly Document _document;
    private List<ElementId> _elementIds = new();

    internal Selection(Document document) => _document = document;

    public ICollection<ElementId> GetElementIds() => _elementIds.ToList();

    public void SetElementIds(ICollection<ElementId> elementIds) => _elementIds = elementIds.ToList();

    /// <summary>The first preselected element that passes the filter; throws <see cref="Exceptions.OperationCanceledException"/> when none does.</summary>
    public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt = null) =>
        PickObjects(objectType, selectionFilter, statusPrompt)[0];

    /// <summary>The preselected elements that pass the filter; throws <see cref="Exceptions.OperationCanceledException"/> when none does.</summary>
    public IList<Reference> PickObjects(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt = null)
    {
        var picked = _elementIds.Select(_document.GetElement)
            .Where(e => e is not null && (selectionFilter is null || selectionFilter.AllowElement(e)))
            .Select(e => new Reference(e))
            .ToList();
        return picked.Count > 0 ? picked : throw new Exceptions.OperationCanceledException("The user cancelled the pick.");
    }
}
