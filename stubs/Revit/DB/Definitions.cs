// Stand-in for the Revit API (RevitAPI.dll): parameter definitions, shared parameter files, bindings and the family manager.
using System.Collections;

namespace Autodesk.Revit.DB;

/// <summary>The parameter groups named by the add-in.</summary>
public enum BuiltInParameterGroup
{
    INVALID
}

/// <summary>The identifier of a spec, unit or other typed value.</summary>
public class ForgeTypeId
{
    public ForgeTypeId(string typeId)
    {
    }
}

/// <summary>The definition (name) of a parameter.</summary>
public abstract class Definition
{
    protected Definition(string name) => Name = name;

    public string Name { get; }
}

/// <summary>The definition of a built-in or project parameter.</summary>
public class InternalDefinition : Definition
{
    internal InternalDefinition(string name, BuiltInParameter builtInParameter) : base(name) =>
        BuiltInParameter = builtInParameter;

    internal BuiltInParameter BuiltInParameter { get; }
}

/// <summary>The definition of a shared parameter, as read from a shared parameter file.</summary>
public class ExternalDefinition : Definition
{
    internal ExternalDefinition(ExternalDefinitionCreationOptions options) : base(options.Name) =>
        GUID = options.GUID == Guid.Empty ? Guid.NewGuid() : options.GUID;

    internal Guid GUID { get; }
}

/// <summary>The settings of a shared parameter to create.</summary>
public class ExternalDefinitionCreationOptions
{
    public ExternalDefinitionCreationOptions(string name, ForgeTypeId type) => Name = name;

    internal string Name { get; }
    public Guid GUID { get; set; }
    public bool HideWhenNoValue { get; set; }
    public bool UserModifiable { get; set; } = true;
    public bool Visible { get; set; } = true;
}

/// <summary>An open shared parameter file.</summary>
public class DefinitionFile
{
    public DefinitionGroups Groups { get; } = new();
}

/// <summary>The groups of a shared parameter file.</summary>
public class DefinitionGroups
{
    private readonly List<DefinitionGroup> _groups = new();

    /// <summary>The group with that name, or null.</summary>
    public DefinitionGroup this[string name] => _groups.FirstOrDefault(g => g.Name == name);

    /// <summary>Adds a group; throws when the name is taken.</summary>
    public DefinitionGroup Create(string name)
    {
        if (this[name] is not null)
            throw new Exceptions.ArgumentException($"The group '{name}' already exists.");
        var group = new DefinitionGroup(name);
        _groups.Add(group);
        return group;
    }
}

/// <summary>A group of shared parameter definitions.</summary>
public class DefinitionGroup
{
    internal DefinitionGroup(string name) => Name = name;

    internal string Name { get; }
    public Definitions Definitions { get; } = new();
}

/// <summary>The definitions of a group.</summary>
public class Definitions : IEnumerable<Definition>
{
    private readonly List<Definition> _definitions = new();

    /// <summary>The definition with that name, or null.</summary>
    public Definition this[string name] => _definitions.FirstOrDefault(d => d.Name == name);

    /// <summary>Adds a shared parameter definition; throws when the name is taken.</summary>
    public Definition Create(ExternalDefinitionCreationOptions options)
    {
        if (this[options.Name] is not null)
            throw new Exceptions.ArgumentException($"The definition '{options.Name}' already exists.");
        var definition = new ExternalDefinition(options);
        _definitions.Add(definition);
        return definition;
    }

    public IEnumerator<Definition> GetEnumerator() => _definitions.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

/// <summary>A binding of a parameter to categories.</summary>
public abstract class Binding
{
    protected Binding(CategorySet categories) => Categories = categories;

    public CategorySet Categories { get; }
}

/// <summary>Binds a parameter to the instances of the categories.</summary>
public class InstanceBinding : Binding
{
    public InstanceBinding(CategorySet categories) : base(categories)
    {
    }
}

/// <summary>Binds a parameter to the types of the categories.</summary>
public class TypeBinding : Binding
{
    public TypeBinding(CategorySet categories) : base(categories)
    {
    }
}

/// <summary>The project parameters of a document and their bindings, matched by definition name.</summary>
public class BindingMap
{
    private readonly Document _document;
    private readonly List<(Definition Definition, Binding Binding, BuiltInParameterGroup Group)> _bindings = new();

    internal BindingMap(Document document) => _document = document;

    public bool IsEmpty => _bindings.Count == 0;

    public bool Contains(Definition key) => _bindings.Any(b => b.Definition.Name == key.Name);

    /// <summary>Binds the definition; false when it is already bound. A shared definition adds its SharedParameterElement.</summary>
    public bool Insert(Definition key, Binding item, BuiltInParameterGroup parameterGroup)
    {
        if (Contains(key))
            return false;
        _bindings.Add((key, item, parameterGroup));
        if (key is ExternalDefinition external)
            SharedParameterElement.Create(_document, external);
        return true;
    }
}

/// <summary>A parameter of a family document.</summary>
public class FamilyParameter
{
    internal FamilyParameter(ExternalDefinition definition) => Definition = definition;

    internal Definition Definition { get; }
}

/// <summary>The parameters of a family document.</summary>
public class FamilyManager
{
    private readonly Document _document;
    private readonly List<FamilyParameter> _parameters = new();

    internal FamilyManager(Document document) => _document = document;

    /// <summary>Adds a shared parameter to the family; throws when one with that name exists.</summary>
    public FamilyParameter AddParameter(ExternalDefinition familyDefinition, BuiltInParameterGroup parameterGroup, bool isInstance)
    {
        if (_parameters.Any(p => p.Definition.Name == familyDefinition.Name))
            throw new Exceptions.ArgumentException($"The family already has a parameter '{familyDefinition.Name}'.");
        var parameter = new FamilyParameter(familyDefinition);
        _parameters.Add(parameter);
        SharedParameterElement.Create(_document, familyDefinition);
        return parameter;
    }
}
