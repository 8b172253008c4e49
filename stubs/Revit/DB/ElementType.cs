// Stand-in for the Revit API (RevitAPI.dll): element types, families and family types.
namespace Autodesk.Revit.DB;

/// <summary>A type of elements. Duplicating it creates a new type with the same parameters.</summary>
public abstract class ElementType : Element
{
    protected ElementType(Document document, string name) : base(document) => Name = name;

    public virtual string FamilyName { get; protected set; } = string.Empty;

    /// <summary>
    /// Creates a copy of this type named <paramref name="name"/>. Throws
    /// <see cref="Exceptions.ArgumentException"/> when a type of the same family already has that name.
    /// </summary>
    public ElementType Duplicate(string name)
    {
        if (string.IsNullOrEmpty(name))
            throw new Exceptions.ArgumentException("The name is empty.");
        if (new FilteredElementCollector(Document).OfClass(GetType()).Cast<ElementType>()
            .Any(t => t.FamilyName == FamilyName && t.Name == name))
            throw new Exceptions.ArgumentException($"The name '{name}' is already in use.");

        var copy = CreateSibling(name);
        CopyDataTo(copy);
        return copy;
    }

    /// <summary>A new type of the same kind and family, without data.</summary>
    protected abstract ElementType CreateSibling(string name);
}

/// <summary>A loadable family.</summary>
public class Family : Element
{
    public Family(Document document, string name, Category familyCategory = null) : base(document)
    {
        Name = name;
        Category = familyCategory;
    }

    /// <summary>Renames the family. Throws when another family already has the name (case-insensitive).</summary>
    public override string Name
    {
        get => base.Name;
        set
        {
            if (new FilteredElementCollector(Document).OfClass(typeof(Family))
                .Any(f => f != this && f.Name.Equals(value, StringComparison.OrdinalIgnoreCase)))
                throw new Exceptions.ArgumentException($"The family name '{value}' is already in use.");
            base.Name = value;
        }
    }

    /// <summary>The ids of the family's types, oldest first.</summary>
    public ISet<ElementId> GetFamilySymbolIds() =>
        new SortedSet<ElementId>(
            new FilteredElementCollector(Document).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .Where(s => s.Family == this).Select(s => s.Id),
            Comparer<ElementId>.Create((a, b) => a.IntegerValue.CompareTo(b.IntegerValue)));
}

/// <summary>A type of a family, placed as family instances.</summary>
public class FamilySymbol : ElementType
{
    public FamilySymbol(Family family, string name) : base(family.Document, name)
    {
        Family = family;
        Category = family.Category;
    }

    public Family Family { get; }

    public override string FamilyName => Family.Name;

    public bool IsActive { get; private set; }

    public void Activate() => IsActive = true;

    protected override ElementType CreateSibling(string name) => new FamilySymbol(Family, name);
}
