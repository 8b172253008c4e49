// Stand-in for Nice3point.Revit.Toolkit: Options.FamilyLoadOptions.
using Autodesk.Revit.DB;

namespace Nice3point.Revit.Toolkit.Options;

/// <summary>
/// Answers Revit's question while a family loads: a family already in the document is overwritten,
/// its parameter values included.
/// </summary>
public class FamilyLoadOptions : IFamilyLoadOptions
{
    public bool OnFamilyFound(bool familyInUse, out bool overwriteParameterValues)
    {
        overwriteParameterValues = true;
        return true;
    }
}
