// Stand-in for Nice3point.Revit.Toolkit: Options.FamilyLoadOptions.
using Autodesk.Revit.DB;

namespace Nice3point.Revit.Toolkit.Options;

/// <summary>
/// Answers Revit's questions while a family loads: a family already in the document is overwritten,
/// its parameter values included, and a shared nested family is taken from the family being loaded.
/// </summary>
public class FamilyLoadOptions : IFamilyLoadOptions
{
    public bool OnFamilyFound(bool familyInUse, out bool overwriteParameterValues)
    {
        overwriteParameterValues = true;
        return true;
    }

    public bool OnSharedFamilyFound(Family sharedFamily, bool familyInUse, out FamilySource source, out bool overwriteParameterValues)
    {
        source = FamilySource.Family;
        overwriteParameterValues = true;
        return true;
    }
}
