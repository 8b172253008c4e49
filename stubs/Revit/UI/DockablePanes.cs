// Stand-in for the Revit API (RevitAPIUI.dll): dockable panes.
using System.Windows;

namespace Autodesk.Revit.UI;

/// <summary>The id of a dockable pane.</summary>
public class DockablePaneId
{
    public DockablePaneId(Guid value) => Guid = value;

    internal Guid Guid { get; }
}

/// <summary>What a provider sets up for its pane.</summary>
public class DockablePaneProviderData
{
    public FrameworkElement FrameworkElement { get; set; }
}

/// <summary>Provides the content of a dockable pane.</summary>
public interface IDockablePaneProvider
{
    void SetupDockablePane(DockablePaneProviderData data);
}

/// <summary>A registered dockable pane that can be shown and hidden; shown when registered.</summary>
public class DockablePane
{
    private bool _isShown = true;

    internal DockablePane()
    {
    }

    public bool IsShown() => _isShown;

    public void Show() => _isShown = true;

    public void Hide() => _isShown = false;
}
