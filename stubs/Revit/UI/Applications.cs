// Stand-in for the Revit API (RevitAPIUI.dll): UIApplication and UIControlledApplication, with the ribbon they build.
using Autodesk.Revit.DB;
using Autodesk.Windows;
using ApplicationServicesApplication = Autodesk.Revit.ApplicationServices.Application;

namespace Autodesk.Revit.UI;

/// <summary>The running Revit UI: the active document and the ribbon.</summary>
public class UIApplication
{
    /// <summary>A session with no open document.</summary>
    public UIApplication(ApplicationServicesApplication application)
    {
    }

    /// <summary>A session whose active document is <paramref name="activeDocument"/>.</summary>
    public UIApplication(Document activeDocument) : this(activeDocument.Application) =>
        ActiveUIDocument = new UIDocument(activeDocument);

    /// <summary>The active document; null when none is open.</summary>
    public UIDocument ActiveUIDocument { get; }

    /// <summary>The handle of Revit's main window; zero, as the stand-in has no window.</summary>
    public IntPtr MainWindowHandle => IntPtr.Zero;

    public void CreateRibbonTab(string tabName) => RibbonModel.CreateTab(tabName);

    public RibbonPanel CreateRibbonPanel(string tabName, string panelName) => RibbonModel.CreatePanel(tabName, panelName);

    public List<RibbonPanel> GetRibbonPanels(string tabName) => RibbonModel.GetPanels(tabName);
}

/// <summary>The Revit UI during start-up: the ribbon and the dockable panes.</summary>
public class UIControlledApplication
{
    private readonly Dictionary<Guid, DockablePane> _panes = new();

    public List<RibbonPanel> GetRibbonPanels(string tabName) => RibbonModel.GetPanels(tabName);

    /// <summary>Registers a pane; the provider sets it up at once. Throws when the id is taken.</summary>
    public void RegisterDockablePane(DockablePaneId id, string title, IDockablePaneProvider provider)
    {
        if (_panes.ContainsKey(id.Guid))
            throw new Exceptions.ArgumentException($"A dockable pane with id {id.Guid} is already registered.");
        var data = new DockablePaneProviderData();
        provider.SetupDockablePane(data);
        _panes[id.Guid] = new DockablePane();
    }

    /// <summary>The registered pane; throws when none has this id.</summary>
    public DockablePane GetDockablePane(DockablePaneId id) =>
        _panes.TryGetValue(id.Guid, out var pane) ? pane : throw new Exceptions.ArgumentException($"No dockable pane with id {id.Guid} is registered.");
}

/// <summary>The ribbon kept in AdWindows' <see cref="ComponentManager.Ribbon"/>; Revit's panels are linked to its panels.</summary>
internal static class RibbonModel
{
    public static void CreateTab(string tabName)
    {
        if (FindTab(tabName) is not null)
            throw new Exceptions.ArgumentException($"The tab '{tabName}' already exists.");
        ComponentManager.Ribbon.Tabs.Add(new RibbonTab { Name = tabName });
    }

    public static RibbonPanel CreatePanel(string tabName, string panelName)
    {
        var tab = GetTab(tabName);
        if (tab.Panels.Any(p => p.Source.Name == panelName))
            throw new Exceptions.ArgumentException($"The panel '{panelName}' already exists in tab '{tabName}'.");
        var panel = new RibbonPanel(panelName);
        tab.Panels.Add(new Autodesk.Windows.RibbonPanel { Source = new RibbonPanelSource { Name = panelName }, RevitPanel = panel });
        return panel;
    }

    public static List<RibbonPanel> GetPanels(string tabName) =>
        GetTab(tabName).Panels.Select(p => p.RevitPanel).Where(p => p is not null).ToList();

    private static RibbonTab FindTab(string tabName) => ComponentManager.Ribbon.Tabs.FirstOrDefault(t => t.Name == tabName);

    private static RibbonTab GetTab(string tabName) =>
        FindTab(tabName) ?? throw new Exceptions.ArgumentException($"The tab '{tabName}' does not exist.");
}
