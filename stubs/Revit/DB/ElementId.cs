// Stand-in for the Revit API (RevitAPI.dll): Autodesk.Revit.DB.ElementId, compared by value.
namespace Autodesk.Revit.DB;

/// <summary>The id of an element or of a built-in category. Equal ids have equal values.</summary>
public class ElementId
{
    public ElementId(int id) => IntegerValue = id;

    /// <summary>The id of a built-in category: its enum value.</summary>
    public ElementId(BuiltInCategory builtInCategory) => IntegerValue = (int)builtInCategory;

    public static ElementId InvalidElementId => new(-1);

    public int IntegerValue { get; }

    public static bool operator ==(ElementId left, ElementId right) => left is null ? right is null : left.Equals(right);

    public static bool operator !=(ElementId left, ElementId right) => !(left == right);

    public override bool Equals(object obj) => obj is ElementId other && other.IntegerValue == IntegerValue;

    public override int GetHashCode() => IntegerValue.GetHashCode();

    public override string ToString() => IntegerValue.ToString();
}
