using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using FennoLio.Configurator.Abstractions;
using FennoLio.Configurator.Services;
using FennoLio.Core.Configurators.Common.Abstractions;
using FennoLio.Core.Configurators.Filtering.Abstractions;

namespace FennoLio.Configurator.Controls;

/// <summary>
/// Hosts a ConfiguratorContainer over its grid. Build must run first. The control is not generic,
/// so the members that return configurations take the configuration type that Build was called
/// with, and throw for any other. Choosing another value of the key property loads that key's
/// build definition.
/// </summary>
public partial class ConfiguratorControl : UserControl
{
    private object? _container;
    private IContainerConfiguration? _config;
    private Action<string>? _loadDefinition;
    private Action<IConfiguratorFilter>? _applyFilter;
    private Func<IList<IConfiguratorFilter>>? _getCurrentSelection;

    public ConfiguratorControl()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Raised after the applied filters changed.
    /// </summary>
    public event EventHandler<FiltersChangedEventArgs>? FiltersChanged;

    /// <summary>
    /// Builds the selectors for the configurations. The key values offered are those of the
    /// configuration's build definitions; without selectedKeyPropertyValue the first is loaded.
    /// A key value no configuration has shows a message instead of the selectors. A new Build
    /// replaces the earlier container and drops its filters.
    /// </summary>
    public void Build<TConfiguration>(
        IContainerConfiguration config,
        IEnumerable<TConfiguration> configurations,
        string? selectedKeyPropertyValue = null)
        where TConfiguration : class, IConfiguratorConfiguration, new()
    {
        var container = new ConfiguratorContainer<TConfiguration>(config, configurations, ContainerGrid);
        container.ConfiguratorSelectionChangedCallback = OnConfiguratorSelectionChanged;
        container.FiltersChangedCallback = e => FiltersChanged?.Invoke(this, e);

        _container = container;
        _config = config;
        _loadDefinition = container.LoadDefinition;
        _applyFilter = container.ApplyFilter;
        _getCurrentSelection = container.GetCurrentSelection;

        var keyPropertyValues = config.GetBuildDefinitions().Select(d => d.KeyValue).ToList();
        container.BuildContainer(configurations, keyPropertyValues, selectedKeyPropertyValue);
    }

    /// <summary>
    /// Shows the configuration in the selectors: its key's build definition is loaded, which
    /// leaves only the key filter, and every drop-down then shows the configuration's value.
    /// </summary>
    public void SetCurrentConfiguration<TConfiguration>(TConfiguration configuration)
        where TConfiguration : class, IConfiguratorConfiguration, new()
    {
        var container = GetContainer<TConfiguration>();
        container.LoadDefinition(configuration.GetPropertyValue(_config!.GetKeyPropertyName()));
        container.SetCurrentConfiguration(configuration);
    }

    /// <summary>
    /// Applies a filter as if the user had chosen it in its drop-down.
    /// </summary>
    public void ApplyFilter(IConfiguratorFilter filter)
    {
        _applyFilter!(filter);
    }

    /// <summary>
    /// What the drop-downs show now, as filters, plus any applied Country filter.
    /// </summary>
    public IList<IConfiguratorFilter> GetCurrentSelection()
    {
        return _getCurrentSelection!();
    }

    /// <summary>
    /// The configurations matching what the drop-downs show now, taken from all configurations.
    /// </summary>
    public IEnumerable<TConfiguration> GetConfigurationsFromVisibleSelections<TConfiguration>()
        where TConfiguration : class, IConfiguratorConfiguration, new()
    {
        return GetContainer<TConfiguration>().GetConfigurationsFromVisibleSelections();
    }

    private void OnConfiguratorSelectionChanged(SelectionChangedEventArgs e)
    {
        // Closing the key drop-down on the key already loaded keeps the filters.
        var keyPropertyName = _config!.GetKeyPropertyName();
        var loadedKeyValue = e.AppliedFilters
            .FirstOrDefault(f => f.PropertyName.Equals(keyPropertyName, StringComparison.OrdinalIgnoreCase))?.Value;
        if (e.IsKeyProperty && !string.Equals(loadedKeyValue, e.PropertyValue, StringComparison.OrdinalIgnoreCase))
        {
            _loadDefinition!(e.PropertyValue);
        }
    }

    private ConfiguratorContainer<TConfiguration> GetContainer<TConfiguration>()
        where TConfiguration : class, IConfiguratorConfiguration, new()
    {
        return (ConfiguratorContainer<TConfiguration>)_container!;
    }
}
