// Stand-in for the Revit API (RevitAPIUI.dll): dockable panes.
using System.Windows;

namespace Autodesk.Revit.UI;

/// <summary>The id of a dockable pane.</summary>
public class DockablePaneId
{
    public DockablePaneId(Guid value) => Guid = value;

    public Guid Guid { get; }
}

/// <summary>What a provider sets up for its pane.</summary>
public class DockablePaneProviderData
{
    public FrameworkElement FrameworkElement { get; set; }

    /// <summary>Whether the pane is shown when first registered.</summary>
    public bool VisibleByDefault { get; set; } = true;
}

/// <summary>Provides the content of a dockable pane.</summary>
public interface IDockablePaneProvider
{
    void SetupDockablePane(DockablePaneProviderData data);
}

/// <summary>A registered dockable pane that can be shown and hidden.</summary>
public class DockablePane
{
    private bool _isShown;

    internal DockablePane(DockablePaneProviderData data) => _isShown = data.VisibleByDefault;

    public bool IsShown() => _isShown;

    public void Show() => _isShown = true;

    public void Hide() => _isShown = false;
}
