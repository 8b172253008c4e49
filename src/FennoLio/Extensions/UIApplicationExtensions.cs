using System;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Windows;
using FennoLio.Constants;
using FennoLio.Core.Extensions;
using RibbonPanel = Autodesk.Revit.UI.RibbonPanel;

namespace FennoLio.Extensions;

/// <summary>
/// Ribbon UI extensions for <see cref="UIApplication"/>.
/// </summary>
public static class UIApplicationExtensions
{
    /// <summary>
    /// Creates a Revit ribbon tab if it does not already exist.
    /// </summary>
    /// <param name="uiApp">Instance of <see cref="UIApplication"/>.</param>
    /// <param name="tabName">Target ribbon tab name.</param>
    /// <returns>The created ribbon tab.</returns>
    /// <exception cref="ArgumentNullException">Thrown when the uiApp parameter is null.</exception>
    public static RibbonTab CreateRibbonTabIfNotExists(this UIApplication uiApp, string tabName)
    {
        // The lookup reads the AdWindows ribbon, and creation goes through the Revit API. The
        // check comes first because CreateRibbonTab throws when the tab name already exists.
        var tab = uiApp.TryGetRibbonTab(tabName);
        if (tab is not null)
            return tab;

        uiApp.CreateRibbonTab(tabName);
        // CreateRibbonTab returns nothing, so the tab is read back from the ribbon to return it.
        return uiApp.TryGetRibbonTab(tabName) ?? throw new InvalidOperationException($"Failed to create ribbon tab '{tabName}'.");
    }

    /// <summary>
    /// Creates a Revit ribbon panel in a custom Revit ribbon tab if it does not already exist.
    /// </summary>
    /// <param name="uiApp">Instance of <see cref="UIApplication"/>.</param>
    /// <param name="tabName">Target ribbon tab name.</param>
    /// <param name="panelName">Name of the panel to create.</param>
    /// <param name="getAdWinRibbonPanel">
    /// Indicates whether to return the Autodesk.Windows.RibbonPanel.
    /// </param>
    /// <returns>
    /// A tuple containing the created Revit.UI.RibbonPanel and an optional Autodesk.Windows.RibbonPanel,
    /// if one was created.
    /// </returns>
    public static (RibbonPanel revitPanel, Autodesk.Windows.RibbonPanel? adwinPanel) CreateRibbonPanelIfNotExists(
        this UIApplication uiApp, string tabName, string panelName, bool getAdWinRibbonPanel = false, bool createTabIfNotExists = true)
    {
        // With creation off, the tab must already exist. GetRibbonPanels inside TryGetRibbonPanel
        // throws for an unknown tab.
        if (createTabIfNotExists)
        {
            uiApp.CreateRibbonTabIfNotExists(tabName);
        }

        var panel = uiApp.TryGetRibbonPanel(tabName, panelName);

        if (panel is null)
        {
            // A panel is created only when no panel with that name exists, because Revit rejects a
            // duplicate panel name in one tab.
            panel = uiApp.CreateRibbonPanel(tabName, panelName);
        }

        if (!getAdWinRibbonPanel)
        {
            return (panel, null);
        }

        // Throws InvalidOperationException if no AdWindows panel in the tab has a source name
        // equal to panelName.
        var adWinRibbonPanel = panel.GetAdWinRibbonPanel(tabName);
        return (panel, adWinRibbonPanel);
    }

    /// <summary>
    /// Attempts to retrieve a ribbon tab by name from the specified UIApplication.
    /// </summary>
    /// <param name="uiApp">The UIApplication instance representing the application context.</param>
    /// <param name="tabName">The name of the ribbon tab to retrieve.</param>
    /// <returns>The Autodesk.Windows.RibbonTab instance representing the retrieved ribbon tab, or null if not found.</returns>
    public static Autodesk.Windows.RibbonTab? TryGetRibbonTab(this UIApplication uiApp, string tabName)
    {
        uiApp.ThrowIfNull(nameof(uiApp));

        // The ribbon is read fresh on every call here, not taken from a cached field.
        var ribbon = ComponentManager.Ribbon;
        ribbon.ThrowIfNull(nameof(ribbon));

        // The match is exact and case-sensitive. If several tabs share a name, the first one is
        // returned.
        return ribbon?.Tabs.FirstOrDefault(t => t.Name == tabName);
    }

    /// <summary>
    /// Retrieves a ribbon tab by name from the specified UIApplication.
    /// </summary>
    /// <param name="uiApp">The UIApplication instance representing the application context.</param>
    /// <param name="tabName">The name of the ribbon tab to retrieve.</param>
    /// <returns>The Autodesk.Windows.RibbonTab instance representing the retrieved ribbon tab, or null if not found.</returns>
    public static Autodesk.Windows.RibbonTab GetRibbonTab(this UIApplication uiApp, string tabName)
    {
        return uiApp.TryGetRibbonTab(tabName) ?? throw new InvalidOperationException($"Ribbon tab '{tabName}' does not exist.");
    }

    /// <summary>
    /// Attempts to retrieve a specific ribbon panel from a named tab in the Revit UI.
    /// </summary>
    /// <param name="uiApp">The UIApplication instance representing the application context.</param>
    /// <param name="tabName">The name of the tab containing the ribbon panel.</param>
    /// <param name="panelName">The name of the ribbon panel to retrieve.</param>
    /// <returns>The Revit RibbonPanel instance if found; otherwise, null.</returns>
    public static RibbonPanel? TryGetRibbonPanel(this UIApplication uiApp, string tabName, string panelName)
    {
        uiApp.ThrowIfNull(nameof(uiApp));

        // Returns null when no panel has that name. The first panel with a matching name wins.
        return uiApp.GetRibbonPanels(tabName)
            .FirstOrDefault(p => p.Name == panelName);
    }

    /// <summary>
    /// Retrieves a specific ribbon panel from a named tab in the Revit UI.
    /// </summary>
    /// <param name="uiApp">The UIApplication instance representing the application context.</param>
    /// <param name="tabName">The name of the tab containing the ribbon panel.</param>
    /// <param name="panelName">The name of the ribbon panel to retrieve.</param>
    /// <returns>The Revit RibbonPanel instance.</returns>
    /// <exception cref="ArgumentNullException">Thrown when the uiApp parameter is null.</exception>
    /// <exception cref="InvalidOperationException">Thrown when the specified tab does not exist or when the panel does not exist within the tab.</exception>
    public static RibbonPanel GetRibbonPanel(this UIApplication uiApp, string tabName, string panelName)
    {
        return uiApp.TryGetRibbonPanel(tabName, panelName) ?? throw new InvalidOperationException($"Ribbon panel '{panelName}' does not exist in tab '{tabName}'.");
    }
}
