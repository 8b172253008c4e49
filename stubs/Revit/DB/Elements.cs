// Stand-in for the Revit API (RevitAPI.dll): family instances, levels, views, direct shapes, fill patterns and shared parameter elements.
namespace Autodesk.Revit.DB;

/// <summary>A placed family type.</summary>
public class FamilyInstance : Element
{
    private FamilySymbol _symbol;
    private Transform _basis = Transform.Identity;

    internal FamilyInstance(FamilySymbol symbol, XYZ location) : base(symbol.Document)
    {
        Symbol = symbol;
        Category = symbol.Category;
        Location = new LocationPoint(location);
    }

    /// <summary>The instance's type. Setting it swaps the type.</summary>
    public FamilySymbol Symbol
    {
        get => _symbol;
        set
        {
            _symbol = value;
            Name = value.Name;
        }
    }

    /// <summary>The element the instance is placed on; null for an unhosted instance.</summary>
    public Element Host { get; internal set; }

    /// <summary>The MEP data; null for families without connectors.</summary>
    public MEPModel MEPModel { get; internal set; }

    public override ElementId GetTypeId() => Symbol.Id;

    /// <summary>The instance's coordinate system: its orientation at its location point.</summary>
    public Transform GetTransform() => new(_basis) { Origin = ((LocationPoint)Location).Point };

    internal override ConnectorManager OwnConnectorManager => MEPModel?.ConnectorManager;

    internal override void ApplyTransform(Transform transform)
    {
        base.ApplyTransform(transform);
        _basis = new Transform(transform.Multiply(_basis)) { Origin = XYZ.Zero };
    }
}

/// <summary>A level at an elevation.</summary>
public class Level : Element
{
    private Level(Document document, double elevation) : base(document)
    {
        Elevation = elevation;
        Category = Category.GetCategory(document, BuiltInCategory.OST_Levels);
    }

    public static Level Create(Document document, double elevation) => new(document, elevation);

    public double Elevation { get; }
}

/// <summary>A view: keeps the graphic overrides and hidden elements set on it.</summary>
public class View : Element
{
    private readonly Dictionary<ElementId, OverrideGraphicSettings> _overrides = new();

    internal View(Document document) : base(document)
    {
    }

    internal HashSet<ElementId> HiddenElementIds { get; } = new();

    public void SetElementOverrides(ElementId elementId, OverrideGraphicSettings overrideGraphicSettings) =>
        _overrides[elementId] = overrideGraphicSettings;

    /// <summary>The overrides of the element; empty settings when none were set.</summary>
    public OverrideGraphicSettings GetElementOverrides(ElementId elementId) =>
        _overrides.TryGetValue(elementId, out var settings) ? settings : new OverrideGraphicSettings();

    public void HideElements(ICollection<ElementId> elementIdSet)
    {
        foreach (var id in elementIdSet)
            HiddenElementIds.Add(id);
    }
}

/// <summary>An element holding free geometry.</summary>
public class DirectShape : Element
{
    private DirectShape(Document document, Category category) : base(document) => Category = category;

    public static DirectShape CreateElement(Document document, ElementId categoryId) =>
        new(document, Category.GetCategory(document, (BuiltInCategory)categoryId.IntegerValue));

    internal IList<GeometryObject> Shape { get; private set; } = new List<GeometryObject>();

    public void SetShape(IList<GeometryObject> shape) => Shape = shape.ToList();
}

/// <summary>A fill pattern definition.</summary>
public class FillPattern
{
    public FillPattern(string name, bool isSolidFill)
    {
        Name = name;
        IsSolidFill = isSolidFill;
    }

    public string Name { get; }
    public bool IsSolidFill { get; }
}

/// <summary>The element holding a fill pattern.</summary>
public class FillPatternElement : Element
{
    private readonly FillPattern _pattern;

    private FillPatternElement(Document document, FillPattern pattern) : base(document)
    {
        _pattern = pattern;
        Name = pattern.Name;
    }

    public static FillPatternElement Create(Document document, FillPattern fillPattern) => new(document, fillPattern);

    public FillPattern GetFillPattern() => _pattern;
}

/// <summary>The element a shared parameter adds to a document.</summary>
public class SharedParameterElement : Element
{
    private SharedParameterElement(Document document, ExternalDefinition definition) : base(document)
    {
        GuidValue = definition.GUID;
        Name = definition.Name;
    }

    internal static SharedParameterElement Create(Document document, ExternalDefinition sharedParameterDefinition) =>
        new(document, sharedParameterDefinition);

    public Guid GuidValue { get; }
}
