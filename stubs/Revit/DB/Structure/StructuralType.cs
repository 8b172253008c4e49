// Stand-in for the Revit API (RevitAPI.dll): Autodesk.Revit.DB.Structure.StructuralType.
namespace Autodesk.Revit.DB.Structure;

/// <summary>The structural role of a new family instance.</summary>
public enum StructuralType
{
    NonStructural
}
