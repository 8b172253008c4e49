/*
 * Holds the bindable state of a combo box: an observable list of items, the selected item,
 * placeholder text, and a reset button's visibility and command.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace FennoLio.Configurator.Abstractions;

public interface IConfiguratorComboBoxData
{
    ObservableCollection<string> ItemsSource { get; set; }

    string SelectedItem { get; set; }

    bool ResetButtonVisibility { get; set; }

    ICommand ResetButtonClickedCommand { get; set; }

    string PlaceholderText { get; set; }
}
