/*
 * Declares filtering across several configuration types at once: Initialize receives the types as
 * Type objects, while the other members pick one type through the TConfiguration parameter, or, in
 * the ForAll and GetAllFilters members, take no type at all.
 */
using System;
using System.Collections.Generic;
using FennoLio.Core.Configurators.Common.Abstractions;

namespace FennoLio.Core.Configurators.Filtering.Abstractions;

/// <summary>
/// Filters several configuration types held by one set repository, with a country filter on every
/// type that follows the user's country.
/// </summary>
public interface IConfiguratorSetFilteringService
{
    /// <summary>
    /// Unlike the single-type service's event, the tuple also carries the configuration type that
    /// received the filter.
    /// </summary>
    event EventHandler<(string PropertyName, string Value, Type ConfigurationType)> FilterAdded;

    IEnumerable<IConfiguratorFilter> GetFiltersForConfiguration<TConfiguration>()
        where TConfiguration : class, IConfiguratorConfiguration, new();

    IEnumerable<IConfiguratorFilter> GetAllFilters();

    void Initialize(IEnumerable<Type> configurationTypes);

    /// <summary>
    /// Two overloads: a ready filter object, or a property name and value.
    /// </summary>
    void AddFilterForAll(IConfiguratorFilter filter);

    void AddFilterForAll(string propertyName, string filterValue);

    void AddFilterForConfiguration<TConfiguration>(string propertyName, string filterValue)
        where TConfiguration : class, IConfiguratorConfiguration, new();

    void AddFilterForConfiguration<TConfiguration>(IConfiguratorFilter filter)
        where TConfiguration : class, IConfiguratorConfiguration, new();

    void ApplyFiltersForConfiguration<TConfiguration>()
        where TConfiguration : class, IConfiguratorConfiguration, new();

    IEnumerable<TConfiguration> FilterConfigurations<TConfiguration>(IEnumerable<TConfiguration> configurations, IEnumerable<IConfiguratorFilter> filters)
        where TConfiguration : class, IConfiguratorConfiguration, new();

    /// <summary>
    /// The generic argument picks which type's filters are searched for the property.
    /// </summary>
    string GetFilterValueForConfiguration<TConfiguration>(string propertyName)
        where TConfiguration : class, IConfiguratorConfiguration, new();
}
