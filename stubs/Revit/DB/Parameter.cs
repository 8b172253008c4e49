// Stand-in for the Revit API (RevitAPI.dll): parameters of elements and the built-in parameter ids.
using System.Collections;

namespace Autodesk.Revit.DB;

/// <summary>The built-in parameters the add-in reads and writes.</summary>
public enum BuiltInParameter
{
    INVALID,
    RBS_CABLETRAY_HEIGHT_PARAM,
    RBS_CABLETRAY_WIDTH_PARAM,
    RBS_CABLETRAY_BOTTOM_OFFSET_PARAM,
    RBS_CTC_BOTTOM_PARAM
}

/// <summary>The kind of value a parameter stores.</summary>
public enum StorageType
{
    Double,
    String
}

/// <summary>
/// A value of an element. Creating one adds it to the element's parameters.
/// </summary>
public class Parameter
{
    private object _value;

    /// <summary>A parameter with a name; a built-in one when <paramref name="builtInParameter"/> is given, a shared one when <paramref name="guid"/> is.</summary>
    public Parameter(Element element, string name, StorageType storageType,
        BuiltInParameter builtInParameter = BuiltInParameter.INVALID, Guid guid = default)
        : this(element, new InternalDefinition(name, builtInParameter), storageType, guid)
    {
    }

    private Parameter(Element element, Definition definition, StorageType storageType, Guid guid)
    {
        Element = element;
        Definition = definition;
        StorageType = storageType;
        GUID = guid;
        element.Parameters.Items.Add(this);
    }

    public Element Element { get; }
    public Definition Definition { get; }
    internal StorageType StorageType { get; }
    internal Guid GUID { get; }
    internal bool IsShared => GUID != Guid.Empty;
    public bool IsReadOnly { get; set; }

    internal BuiltInParameter BuiltInParameter => (Definition as InternalDefinition)?.BuiltInParameter ?? BuiltInParameter.INVALID;

    public double AsDouble() => _value is double value ? value : 0;

    public string AsString() => _value as string;

    /// <summary>Stores the value; false when the parameter is read-only or holds no double.</summary>
    public bool Set(double value) => TrySet(StorageType.Double, value);

    /// <summary>Stores the value; false when the parameter is read-only or holds no string.</summary>
    public bool Set(string value) => TrySet(StorageType.String, value);

    private bool TrySet(StorageType storageType, object value)
    {
        if (IsReadOnly || StorageType != storageType)
            return false;
        _value = value;
        return true;
    }

    internal void CopyTo(Element target) =>
        new Parameter(target, Definition, StorageType, GUID) { _value = _value, IsReadOnly = IsReadOnly };
}

/// <summary>The parameters of an element, in the order they were added.</summary>
public class ParameterSet : IEnumerable
{
    internal List<Parameter> Items { get; } = new();

    public IEnumerator GetEnumerator() => Items.GetEnumerator();
}
