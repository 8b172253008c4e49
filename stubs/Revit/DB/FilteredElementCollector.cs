// Stand-in for the Revit API (RevitAPI.dll): element collection, filters and element transforms.
using System.Collections;

namespace Autodesk.Revit.DB;

/// <summary>
/// Collects the elements of a document in id order. Each filter narrows this same collector.
/// </summary>
public class FilteredElementCollector : IEnumerable<Element>
{
    private readonly Document _document;
    private readonly List<Func<Element, bool>> _filters = new();

    public FilteredElementCollector(Document document) => _document = document;

    private FilteredElementCollector Add(Func<Element, bool> filter)
    {
        _filters.Add(filter);
        return this;
    }

    public FilteredElementCollector WhereElementIsElementType() => Add(e => e is ElementType);

    public FilteredElementCollector WhereElementIsNotElementType() => Add(e => e is not ElementType);

    public FilteredElementCollector OfClass(Type type) => Add(type.IsInstanceOfType);

    public FilteredElementCollector OfCategory(BuiltInCategory category) =>
        Add(e => e.Category?.Id == new ElementId(category));

    public FilteredElementCollector WherePasses(ElementFilter filter) => Add(filter.Passes);

    public IList<Element> ToElements() => this.ToList();

    public ICollection<ElementId> ToElementIds() => this.Select(e => e.Id).ToList();

    public IEnumerator<Element> GetEnumerator() =>
        _document.Elements.Where(e => _filters.All(f => f(e))).ToList().GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

/// <summary>A condition elements pass or fail.</summary>
public abstract class ElementFilter
{
    internal abstract bool Passes(Element element);
}

/// <summary>Passes elements of any of the categories.</summary>
public class ElementMulticategoryFilter : ElementFilter
{
    private readonly List<BuiltInCategory> _categories;

    public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories) => _categories = categories.ToList();

    internal override bool Passes(Element element) =>
        element.Category is { } category && _categories.Contains(category.BuiltInCategory);
}

/// <summary>Passes elements whose bounding box (around their location and connectors) contains the point.</summary>
public class BoundingBoxContainsPointFilter : ElementFilter
{
    private readonly XYZ _point;

    public BoundingBoxContainsPointFilter(XYZ point) => _point = point;

    internal override bool Passes(Element element)
    {
        var points = element.GetExtentPoints().ToList();
        return points.Count > 0 &&
               _point.X >= points.Min(p => p.X) && _point.X <= points.Max(p => p.X) &&
               _point.Y >= points.Min(p => p.Y) && _point.Y <= points.Max(p => p.Y) &&
               _point.Z >= points.Min(p => p.Z) && _point.Z <= points.Max(p => p.Z);
    }
}

public static class ElementTransformUtils
{
    /// <summary>Rotates the element (location, connectors, orientation) about the axis by <paramref name="angle"/> radians.</summary>
    public static void RotateElement(Document document, ElementId elementToRotate, Line axis, double angle)
    {
        var element = document.GetElement(elementToRotate) ?? throw new Exceptions.ArgumentException($"Element {elementToRotate} is not in the document.");
        element.ApplyTransform(Transform.CreateRotationAtPoint(axis.Direction, angle, axis.GetEndPoint(0)));
    }

    /// <summary>Moves the element (location, connectors) by <paramref name="translation"/>.</summary>
    public static void MoveElement(Document document, ElementId elementToMove, XYZ translation)
    {
        var element = document.GetElement(elementToMove) ?? throw new Exceptions.ArgumentException($"Element {elementToMove} is not in the document.");
        element.ApplyTransform(Transform.CreateTranslation(translation));
    }
}
