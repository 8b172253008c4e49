using System.Windows.Controls;

namespace FennoLio.UI.Controls;

/// <summary>
/// The reset button beside a configurator drop-down; see the XAML for its binding.
/// </summary>
public partial class ResetButtonControl : UserControl
{
    public ResetButtonControl()
    {
        InitializeComponent();
    }
}
