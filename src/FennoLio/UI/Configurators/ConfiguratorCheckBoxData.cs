namespace FennoLio.UI.Configurators;

/// <summary>
/// View model of a check box selector. Its value never becomes a filter.
/// </summary>
public class ConfiguratorCheckBoxData : ConfiguratorControlDataBase
{
    private bool _isChecked;

    public ConfiguratorCheckBoxData(ConfiguratorPropertyDefinition property)
        : base(property)
    {
    }

    public bool IsChecked
    {
        get => _isChecked;
        set => SetField(ref _isChecked, value);
    }
}
