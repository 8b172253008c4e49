// Stand-in for the Revit API (RevitAPI.dll): categories, category sets and the built-in category ids.
using System.Collections;

namespace Autodesk.Revit.DB;

/// <summary>The built-in categories the add-in names. Each value is the category's id.</summary>
public enum BuiltInCategory
{
    OST_GenericModel,
    OST_Levels,
    OST_CableTrayFitting,
    OST_CableTray
}

/// <summary>A category of a document; its id is the built-in category value.</summary>
public class Category
{
    private Category(BuiltInCategory builtInCategory)
    {
        BuiltInCategory = builtInCategory;
        Id = new ElementId(builtInCategory);
    }

    public ElementId Id { get; }
    public BuiltInCategory BuiltInCategory { get; }

    /// <summary>The document's category object for <paramref name="categoryId"/>.</summary>
    public static Category GetCategory(Document document, BuiltInCategory categoryId)
    {
        if (!document.Categories.TryGetValue(categoryId, out var category))
        {
            category = new Category(categoryId);
            document.Categories[categoryId] = category;
        }

        return category;
    }
}

/// <summary>A set of categories.</summary>
public class CategorySet : IEnumerable
{
    private readonly List<Category> _categories = new();

    /// <summary>Adds the category; false when it is already in the set.</summary>
    public bool Insert(Category category)
    {
        if (Contains(category))
            return false;
        _categories.Add(category);
        return true;
    }

    internal bool Contains(Category category) => _categories.Any(c => c.Id == category.Id);

    public IEnumerator GetEnumerator() => _categories.GetEnumerator();
}
