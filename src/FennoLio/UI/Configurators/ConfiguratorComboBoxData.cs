using System.Collections.ObjectModel;
using System.Windows.Input;
using FennoLio.Configurator.Abstractions;

namespace FennoLio.UI.Configurators;

/// <summary>
/// View model of one drop-down: the values to choose from, the chosen value, and the reset
/// button beside it.
/// </summary>
public class ConfiguratorComboBoxData : ConfiguratorControlDataBase, IConfiguratorComboBoxData
{
    private ObservableCollection<string> _itemsSource = [];
    private string _selectedItem;
    private bool _resetButtonVisibility;
    private ICommand _resetButtonClickedCommand;
    private string _placeholderText = string.Empty;

    public ConfiguratorComboBoxData(ConfiguratorPropertyDefinition property, ICommand resetCommand)
        : base(property)
    {
        _resetButtonClickedCommand = resetCommand;
    }

    public ObservableCollection<string> ItemsSource
    {
        get => _itemsSource;
        set => SetField(ref _itemsSource, value);
    }

    /// <summary>
    /// Null while nothing is chosen; the drop-down then shows PlaceholderText.
    /// </summary>
    public string SelectedItem
    {
        get => _selectedItem;
        set => SetField(ref _selectedItem, value);
    }

    /// <summary>
    /// True while a filter on this property is applied, so it can be reset.
    /// </summary>
    public bool ResetButtonVisibility
    {
        get => _resetButtonVisibility;
        set => SetField(ref _resetButtonVisibility, value);
    }

    public ICommand ResetButtonClickedCommand
    {
        get => _resetButtonClickedCommand;
        set => SetField(ref _resetButtonClickedCommand, value);
    }

    public string PlaceholderText
    {
        get => _placeholderText;
        set => SetField(ref _placeholderText, value);
    }
}
