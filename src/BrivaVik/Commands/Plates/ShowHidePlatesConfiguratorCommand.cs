/*
 * Toggles the add-in's dockable pane, looked up by the GUID string in
 * Application.BrivaVikDockablePanelGuid: a shown pane is hidden, otherwise it is shown.
 */
using Autodesk.Revit.Attributes;
using FennoLio.Utils;
using Nice3point.Revit.Toolkit;
using System;

namespace BrivaVik.Commands.Plates;

[Transaction(TransactionMode.Manual)]
public class ShowHidePlatesConfiguratorCommand : SafeExternalCommand
{
    public override void SafeExecute()
    {
        // new Guid throws FormatException if that string is not a valid GUID.
        var pane = Context.UiControlledApplication.GetDockablePane(
            new Autodesk.Revit.UI.DockablePaneId(new Guid(Application.BrivaVikDockablePanelGuid)));

        if (pane.IsShown())
            pane.Hide();
        else
            pane.Show();
    }
}
