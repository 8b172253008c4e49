/*
 * Four availability checks that Revit calls to decide whether a command can run. Each returns a
 * bool from the state of the active UI document: always true, any open document, a project
 * document only, or a family document only. The selected categories are never consulted.
 */
using System.Diagnostics;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace BrivaVik.Commands.Availability;

[DebuggerStepThrough]
class AvailableAlways : IExternalCommandAvailability
{
    public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
    {
        return true;
    }
}

[DebuggerStepThrough]
class AvailableOnAnyDocument : IExternalCommandAvailability
{
    public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
    {
        // Both the active UI document and its Document must be non-null, so with no open view the
        // command is disabled.
        return applicationData.ActiveUIDocument is not null && applicationData.ActiveUIDocument.Document is not null;
    }
}

[DebuggerStepThrough]
class AvailableOnProject : IExternalCommandAvailability
{
    public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
    {
        // The null checks come first so that IsFamilyDocument is only read on a real document;
        // with nothing open the result is false.
        if (applicationData.ActiveUIDocument is null) return false;
        if (applicationData.ActiveUIDocument.Document is null) return false;
        return !applicationData.ActiveUIDocument.Document.IsFamilyDocument;
    }
}

[DebuggerStepThrough]
class AvailableOnFamily : IExternalCommandAvailability
{
    public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
    {
        if (applicationData.ActiveUIDocument is null) return false;
        if (applicationData.ActiveUIDocument.Document is null) return false;
        // Mirror of the project check: the same null guards, but only family documents pass.
        return applicationData.ActiveUIDocument.Document.IsFamilyDocument;
    }
}
