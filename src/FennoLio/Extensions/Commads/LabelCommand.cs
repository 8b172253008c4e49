using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace FennoLio.Extensions.Commads;

/// <summary>
/// The command behind ribbon labels. Labels are disabled buttons, so Revit never runs it; if it
/// does run, it reports success without touching the model.
/// </summary>
[Transaction(TransactionMode.Manual)]
public class LabelCommand : IExternalCommand
{
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        return Result.Succeeded;
    }
}
