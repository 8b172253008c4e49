using System;
using System.Collections.Generic;
using FennoLio.Core.Configurators.Common.Abstractions;
using FennoLio.Core.Configurators.Filtering.Abstractions;

namespace FennoLio.Configurator.Controls;

/// <summary>
/// Raised when the user closes a drop-down. For the key property, FilteredConfigurations is
/// empty and IsKeyProperty is true, because the filters are not touched then.
/// </summary>
public class SelectionChangedEventArgs : EventArgs
{
    public SelectionChangedEventArgs(
        IEnumerable<IConfiguratorConfiguration> filteredConfigurations,
        IEnumerable<IConfiguratorFilter> appliedFilters,
        string propertyName,
        string propertyValue,
        bool isKeyProperty)
    {
        FilteredConfigurations = filteredConfigurations;
        AppliedFilters = appliedFilters;
        PropertyName = propertyName;
        PropertyValue = propertyValue;
        IsKeyProperty = isKeyProperty;
    }

    public IEnumerable<IConfiguratorConfiguration> FilteredConfigurations { get; }

    public IEnumerable<IConfiguratorFilter> AppliedFilters { get; }

    public string PropertyName { get; }

    public string PropertyValue { get; }

    public bool IsKeyProperty { get; }
}
