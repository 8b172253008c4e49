using System.Linq;
using Autodesk.Revit.UI;

namespace FennoLio.Extensions;

/// <summary>
/// Ribbon UI extensions for <see cref="UIControlledApplication"/>.
/// </summary>
public static class UIControlledApplicationExtensions
{
    /// <summary>
    /// Retrieves a specific ribbon panel from a named tab in the Revit UI.
    /// </summary>
    /// <param name="uiApp">The UIApplication instance representing the application context.</param>
    /// <param name="tabName">The name of the tab containing the ribbon panel.</param>
    /// <param name="panelName">The name of the ribbon panel to retrieve.</param>
    /// <returns>The Revit RibbonPanel instance if found; otherwise, null.</returns>
    public static RibbonPanel? GetRibbonPanel(this UIControlledApplication uiApp, string tabName, string panelName)
    {
        // Despite the Get name, this returns null when the panel is missing. An unknown tab makes
        // GetRibbonPanels throw instead.
        return uiApp.GetRibbonPanels(tabName)
            .FirstOrDefault(p => p.Name == panelName);
    }
}
