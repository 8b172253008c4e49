/*
 * Resolves the settings window from the service host and shows it modally, so the call blocks
 * until the window closes.
 */
using Autodesk.Revit.Attributes;
using FennoLio.Utils;
using BrivaVik.Infrastructure;using BrivaVik.Views;

namespace BrivaVik.Commands;

[Transaction(TransactionMode.Manual)]
public class SettingsCommand : SafeExternalCommand
{
    public override void SafeExecute()
    {
        var settings = Host.GetService<SettingsView>();
        settings.ShowDialog();
    }
}
