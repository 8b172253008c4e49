/*
 * Does nothing when run: a manual-transaction Revit command with an empty SafeExecute.
 */
using Autodesk.Revit.Attributes;
using FennoLio.Utils;

namespace BrivaVik.Commands;

[Transaction(TransactionMode.Manual)]
public class FakeLabelCommand : SafeExternalCommand
{
    public override void SafeExecute()
    {
    }
}
