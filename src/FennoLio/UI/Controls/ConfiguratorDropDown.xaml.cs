using System.Windows.Controls;
using System.Windows.Input;
using FennoLio.Configurator.Abstractions;

namespace FennoLio.UI.Controls;

/// <summary>
/// One configurator selector: a labelled combo box with a reset button. The container works on
/// the inner ComboBox, which ContainerBuilder names "{PropertyName}ComboBox". Delete or Backspace
/// in the combo box runs the reset command with this drop-down as the parameter.
/// </summary>
public partial class ConfiguratorDropDown : UserControl
{
    public ConfiguratorDropDown()
    {
        InitializeComponent();
    }

    public ComboBox ComboBox => DropDownComboBox;

    private void DropDownComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key is not (Key.Delete or Key.Back) || DataContext is not IConfiguratorComboBoxData data)
        {
            return;
        }

        var command = data.ResetButtonClickedCommand;
        if (command != null && command.CanExecute(this))
        {
            command.Execute(this);
            e.Handled = true;
        }
    }
}
