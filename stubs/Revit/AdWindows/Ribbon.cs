// Stand-in for AdWindows (AdWindows.dll): Autodesk.Windows, the ribbon control behind Revit's ribbon.
using System.Collections.ObjectModel;

namespace Autodesk.Windows;

/// <summary>Gives access to the application's ribbon.</summary>
public static class ComponentManager
{
    public static RibbonControl Ribbon { get; } = new();
}

/// <summary>The ribbon: its tabs.</summary>
public class RibbonControl
{
    public ObservableCollection<RibbonTab> Tabs { get; } = new();
}

/// <summary>A ribbon tab and its panels.</summary>
public class RibbonTab
{
    public string Name { get; set; }
    public ObservableCollection<RibbonPanel> Panels { get; } = new();
}

/// <summary>A ribbon panel; its source carries the panel name.</summary>
public class RibbonPanel
{
    public RibbonPanelSource Source { get; set; } = new();

    /// <summary>The Revit API panel this panel shows, when Revit created it.</summary>
    internal Revit.UI.RibbonPanel RevitPanel { get; set; }
}

/// <summary>The content of a ribbon panel.</summary>
public class RibbonPanelSource
{
    public string Name { get; set; }
}
