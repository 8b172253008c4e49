// Stand-in for the Revit API (RevitAPI.dll): Autodesk.Revit.DB.Document, an in-memory model holding elements by id.
using System.IO;
using Autodesk.Revit.ApplicationServices;

namespace Autodesk.Revit.DB;

/// <summary>
/// A project or family document: its elements by id, parameter bindings and active view.
/// </summary>
public class Document
{
    private readonly List<Element> _elements = new();
    private int _nextId = 1;

    public Document(Application application = null, bool isFamilyDocument = false)
    {
        Application = application ?? new Application();
        IsFamilyDocument = isFamilyDocument;
        Create = new Creation.Document(this);
        ParameterBindings = new BindingMap(this);
        FamilyManager = isFamilyDocument ? new FamilyManager(this) : null;
        ActiveView = new View(this);
    }

    public Application Application { get; }
    public bool IsFamilyDocument { get; }
    public Creation.Document Create { get; }
    public BindingMap ParameterBindings { get; }

    /// <summary>The family's parameters; null in a project.</summary>
    public FamilyManager FamilyManager { get; }

    public View ActiveView { get; }

    /// <summary>True while a transaction is open.</summary>
    internal bool IsModifiable => OpenTransaction is not null;

    internal Transaction OpenTransaction { get; set; }
    internal Dictionary<BuiltInCategory, Category> Categories { get; } = new();
    internal IEnumerable<Element> Elements => _elements;

    internal ElementId Add(Element element)
    {
        _elements.Add(element);
        return new ElementId(_nextId++);
    }

    /// <summary>The element with that id, or null.</summary>
    public Element GetElement(ElementId id) => _elements.FirstOrDefault(e => e.Id == id);

    public Element GetElement(Reference reference) => GetElement(reference.ElementId);

    /// <summary>
    /// Deletes the element and what depends on it (a family's types, a type's instances). Throws
    /// <see cref="Exceptions.ArgumentException"/> when the id is not in the document.
    /// </summary>
    public ICollection<ElementId> Delete(ElementId elementId)
    {
        var element = GetElement(elementId) ?? throw new Exceptions.ArgumentException($"Element {elementId} is not in the document.");
        var deleted = new List<ElementId>();
        Remove(element, deleted);
        return deleted;
    }

    private void Remove(Element element, List<ElementId> deleted)
    {
        var dependents = _elements.Where(e =>
            (element is Family family && e is FamilySymbol symbol && symbol.Family == family) ||
            (element is FamilySymbol type && e is FamilyInstance instance && instance.Symbol == type)).ToList();
        foreach (var dependent in dependents)
            Remove(dependent, deleted);

        foreach (var connector in element.OwnConnectorManager?.Items ?? Enumerable.Empty<Connector>())
            foreach (var other in connector.Connected.ToList())
                connector.DisconnectFrom(other);

        _elements.Remove(element);
        element.IsValidObject = false;
        deleted.Add(element.Id);
    }

    /// <summary>
    /// Loads the family file as a family with one type named after the file (Generic Model).
    /// False when the file does not exist, or when a family of that name is loaded and the options
    /// decline to overwrite it; then <paramref name="family"/> is null.
    /// </summary>
    public bool LoadFamily(string filename, IFamilyLoadOptions familyLoadOptions, out Family family)
    {
        family = null;
        if (!File.Exists(filename))
            return false;

        var name = Path.GetFileNameWithoutExtension(filename);
        var existing = _elements.OfType<Family>().FirstOrDefault(f => f.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        if (existing is not null)
        {
            var inUse = _elements.OfType<FamilyInstance>().Any(i => i.Symbol.Family == existing);
            if (familyLoadOptions is null || !familyLoadOptions.OnFamilyFound(inUse, out _))
                return false;
            family = existing;
            return true;
        }

        family = new Family(this, name, Category.GetCategory(this, BuiltInCategory.OST_GenericModel));
        _ = new FamilySymbol(family, name);
        return true;
    }
}

/// <summary>The answers to the questions Revit asks when a loaded family is found again.</summary>
public interface IFamilyLoadOptions
{
    bool OnFamilyFound(bool familyInUse, out bool overwriteParameterValues);
}

/// <summary>The status of a transaction.</summary>
public enum TransactionStatus
{
    Uninitialized,
    Started,
    RolledBack,
    Committed
}

/// <summary>A named change to a document. Only one can be open per document; disposing an open one rolls it back.</summary>
public class Transaction : IDisposable
{
    private readonly Document _document;
    private TransactionStatus _status = TransactionStatus.Uninitialized;

    public Transaction(Document document, string name) => _document = document;

    public TransactionStatus Start()
    {
        if (_status == TransactionStatus.Started || _document.IsModifiable)
            throw new System.InvalidOperationException("A transaction is already open in the document.");
        _document.OpenTransaction = this;
        return _status = TransactionStatus.Started;
    }

    public TransactionStatus Commit() => End(TransactionStatus.Committed);

    private TransactionStatus End(TransactionStatus status)
    {
        if (_status != TransactionStatus.Started)
            throw new System.InvalidOperationException("The transaction has not been started.");
        _document.OpenTransaction = null;
        return _status = status;
    }

    public void Dispose()
    {
        if (_status == TransactionStatus.Started)
            End(TransactionStatus.RolledBack);
    }
}

/// <summary>The elements Revit hands a command; the add-in's commands leave it empty.</summary>
public class ElementSet;
