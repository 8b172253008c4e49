using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FennoLio.Configurator.Abstractions;

namespace FennoLio.UI.Configurators;

/// <summary>
/// Shared part of the selector view models. The selectors bind to these objects, so every
/// change is announced through PropertyChanged.
/// </summary>
public abstract class ConfiguratorControlDataBase : IConfiguratorControlData, INotifyPropertyChanged
{
    private string _name;
    private bool _isEnabled = true;

    protected ConfiguratorControlDataBase(ConfiguratorPropertyDefinition property)
    {
        PropertyDefinition = property;
        _name = property.Name;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// The label shown above the selector; it starts as the property name.
    /// </summary>
    public string Name
    {
        get => _name;
        set => SetField(ref _name, value);
    }

    public bool IsEnabled
    {
        get => _isEnabled;
        set => SetField(ref _isEnabled, value);
    }

    public ConfiguratorPropertyDefinition PropertyDefinition { get; }

    protected void SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
        {
            return;
        }

        field = value;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
