using System.Windows.Controls;
using Autodesk.Revit.UI;
using FennoLio.UI.Styles;
using BrivaVik.Views.TabItems;

namespace BrivaVik.Views;

/// <summary>
/// The content of the dockable configurator pane: one tab for wiring accessories and one for
/// plates. Registered with Revit under Application.BrivaVikDockablePanelGuid.
/// </summary>
public partial class BrivaVikDockablePanel : Page, IDockablePaneProvider
{
    public BrivaVikDockablePanel(WaConfiguratorItem waConfiguratorItem, PlatesConfiguratorItem platesConfiguratorItem)
    {
        InitializeComponent();
        ThemeResources.Apply(Resources);
        ConfiguratorTabs.Items.Add(waConfiguratorItem);
        ConfiguratorTabs.Items.Add(platesConfiguratorItem);
    }

    public void SetupDockablePane(DockablePaneProviderData data)
    {
        data.FrameworkElement = this;
    }
}
