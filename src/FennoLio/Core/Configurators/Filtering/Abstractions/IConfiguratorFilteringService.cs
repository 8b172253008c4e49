using System;
using System.Collections.Generic;

namespace FennoLio.Core.Configurators.Filtering.Abstractions;

/// <summary>
/// Filters one configuration type. Filtered holds the configurations of All that match every
/// current filter; each property has at most one filter.
/// </summary>
public interface IConfiguratorFilteringService<TConfiguration> where TConfiguration : class, new()
{
    event EventHandler<(string PropertyName, string Value)> FilterAdded;

    event EventHandler<(string PropertyName, string Value)> FilterRemoved;

    event EventHandler FiltersCleared;

    IList<TConfiguration> Filtered { get; }

    IReadOnlyList<TConfiguration> All { get; }

    IReadOnlyList<IConfiguratorFilter> GetFilters();

    IReadOnlyList<IConfiguratorFilter> ConfigurationGetFilters(TConfiguration configuration);

    /// <summary>
    /// Replaces any filter on the same property and rebuilds Filtered.
    /// </summary>
    void AddFilter(string propertyName, string filterValue);

    void AddFilter(IConfiguratorFilter filter);

    /// <summary>
    /// With withCascade true, Filtered is rebuilt from the filters that remain; with false it is
    /// left as it was until filters are next applied.
    /// </summary>
    void RemoveFilter(string propertyName, bool withCascade = false);

    void Clear(IEnumerable<(string PropertyName, string Value)> filtersOverrides = null);

    bool Contains(string propertyName);

    IEnumerable<TConfiguration> FilterConfigurations(IEnumerable<TConfiguration> configurations, IEnumerable<IConfiguratorFilter> filters);

    string GetFilterValue(string propertyName);
}
