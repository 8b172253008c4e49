/*
 * Lazily yields the configurations that match every given filter, comparing each filter's value
 * with the named property's value as text. Both filtering services hand their stored filters to
 * it, and as an iterator it runs only when the result is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FennoLio.Core.Configurators.Filtering.Abstractions;
using FennoLio.Core.Extensions;
using System.Reflection;

namespace FennoLio.Core.Configurators.Filtering.Services
{
    public static class ConfiguratorFilteringUtils
    {
        public static IEnumerable<TConfiguration> FilterConfigurations<TConfiguration>(IEnumerable<TConfiguration> configurations, IEnumerable<IConfiguratorFilter> filters) where TConfiguration : class, new()
        {
            // A null or empty source yields nothing.
            if (configurations is null || !configurations.Any())
            {
                yield break;
            }
            // With no filters, every configuration passes unchanged.
            if (filters is null || !filters.Any())
            {
                foreach (var configuration in configurations)
                {
                    yield return configuration;
                }
            }
            else
            {
                foreach (var configuration in configurations)
                {
                    var match = true;
                    foreach (var filter in filters)
                    {
                        // The property is looked up on the runtime type, ignoring case, as AddFilter
                        // accepts the name.
                        var property = configuration.GetType().GetProperty(filter.PropertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                        // A filter naming a property this type lacks is skipped, so it excludes
                        // nothing.
                        if (property != null)
                        {
                            // A null property value falls back to the filter value, so it always
                            // matches: a null Country against filter "FI" compares "FI" with "FI".
                            var propertyValue = property.GetValue(configuration) ?? filter.Value;
                            // Ordinal, case-insensitive text comparison, so "fi" matches "FI" and
                            // an int 5 matches "5".
                            if (!propertyValue.ToString().Equals(filter.Value, StringComparison.OrdinalIgnoreCase))
                            {
                                match = false;
                                // The filters combine as AND: the first mismatch rejects the
                                // configuration.
                                break;
                            }
                        }
                    }
                    if (match)
                    {
                        yield return configuration;
                    }
                }
            }

        }
    }
}
