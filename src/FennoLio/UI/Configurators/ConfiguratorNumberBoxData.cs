using FennoLio.Core.Configurators.Common.Models;

namespace FennoLio.UI.Configurators;

/// <summary>
/// View model of a number selector. The range and step come from the property's
/// NumberBoxControl; the value starts at the minimum. Its value never becomes a filter.
/// </summary>
public class ConfiguratorNumberBoxData : ConfiguratorControlDataBase
{
    private int _value;

    public ConfiguratorNumberBoxData(ConfiguratorPropertyDefinition property)
        : base(property)
    {
        var numberBox = property.Control as NumberBoxControl ?? new NumberBoxControl();
        Min = numberBox.Min;
        Max = numberBox.Max;
        Step = numberBox.Step;
        _value = Min;
    }

    public int Min { get; }

    public int Max { get; }

    public int Step { get; }

    public int Value
    {
        get => _value;
        set => SetField(ref _value, value);
    }
}
