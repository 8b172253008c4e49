using System;
using System.Collections.Generic;
using System.Linq;
using FennoLio.Core.Common;
using FennoLio.Core.Configurators.Filtering.Abstractions;
using FennoLio.Core.Configurators.Filtering.Models;
using FennoLio.Core.Extensions;
using System.Reflection;

namespace FennoLio.Core.Configurators.Filtering.Services
{
    /// <summary>
    /// Service responsible for creating, applying, and clearing filters for configurators.
    /// </summary>
    public class ConfiguratorFilteringService<TConfiguration> : IConfiguratorFilteringService<TConfiguration>, IDisposable where TConfiguration : class, new()
    {
        /// <summary>
        /// Guards changes to the filter list, the snapshot taken by GetFilters and the rebuild of
        /// Filtered. Reads go through that snapshot.
        /// </summary>
        private readonly object _filtersLock = new object();
        private bool _disposed = false;

        /// <summary>
        /// Occurs when a filter is added.
        /// </summary>
        public event EventHandler<(string PropertyName, string Value)> FilterAdded;

        /// <summary>
        /// Occurs when a filter is removed.
        /// </summary>
        public event EventHandler<(string PropertyName, string Value)> FilterRemoved;

        /// <summary>
        /// Occurs when all filters are cleared.
        /// </summary>
        public event EventHandler FiltersCleared;

        /// <summary>
        /// Gets the current filter collection.
        /// </summary>
        public IReadOnlyList<IConfiguratorFilter> GetFilters()
        {
            lock (_filtersLock)
            {
                // ToArray copies the references under the lock, so the result is a snapshot of
                // which filters existed at call time.
                return new FreezingArray<IConfiguratorFilter>(_filters.ToArray());
            }
        }

        /// <summary>
        /// Gets the collection of filtered configurations.
        /// </summary>
        public IList<TConfiguration> Filtered { get; } = new List<TConfiguration>();

        /// <summary>
        /// Gets the collection of all configurations.
        /// </summary>
        public IReadOnlyList<TConfiguration> All { get; } = Array.Empty<TConfiguration>();

        private IList<IConfiguratorFilter> _filters = new List<IConfiguratorFilter>();

        private readonly IList<string> _propertyNames = new List<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfiguratorFilteringService{TConfiguration}"/> class.
        /// </summary>
        /// <param name="configurations">The collection of configurations to filter.</param>
        public ConfiguratorFilteringService(IEnumerable<TConfiguration> configurations)
        {
            // All is built from a copy taken here, so the source sequence is enumerated once and
            // later changes to it do not reach All.
            configurations.ThrowIfNullOrEmpty(nameof(configurations));
            var all = new List<TConfiguration>();
            all.AddRange(configurations);
            All = new FreezingList<TConfiguration>(all);
            var list = new List<string>();
            // GetProperties returns every public property of TConfiguration; AddFilter ignores any
            // property name not in this list, compared case-insensitively.
            list.AddRange(typeof(TConfiguration).GetProperties().Select(p => p.Name));
            _propertyNames = list;
        }


        /// <summary>
        /// Gets the filters that apply to the specified configuration instance.
        /// </summary>
        /// <param name="configuration">The configuration instance to extract filters from.</param>
        /// <returns>A read-only list of <see cref="IConfiguratorFilter"/> instances derived from the configuration.</returns>
        public IReadOnlyList<IConfiguratorFilter> ConfigurationGetFilters(TConfiguration configuration)
        {
            configuration.ThrowIfNull(nameof(configuration));

            var filters = new List<IConfiguratorFilter>();

            foreach (var property in typeof(TConfiguration).GetProperties())
            {
                // A null property value and a whitespace-only string both yield no filter, so the
                // result lists only properties that hold a value.
                var value = property.GetValue(configuration)?.ToString() ?? "";
                if (string.IsNullOrWhiteSpace(value))
                    continue;

                filters.Add(new ConfiguratorFilter(property.Name, value));
            }

            return filters;
        }

        /// <summary>
        /// Adds a single filter and applies it immediately.
        /// </summary>
        public void AddFilter(string propertyName, string filterValue)
        {
            propertyName.ThrowIfNullOrWhiteSpace(nameof(propertyName));
            filterValue.ThrowIfNullOrWhiteSpace(nameof(filterValue));

            if (string.IsNullOrWhiteSpace(filterValue))
            {
                return;
            }

            //Check if the property name is valid
            if (!_propertyNames.Contains(propertyName, StringComparer.OrdinalIgnoreCase))
            {
                // An unknown property name is dropped silently: no filter is added, Filtered is
                // not rebuilt and FilterAdded is not raised.
                return;
            }

            // Remove existing filter with the same property name if it exists.
            RemoveFilter(propertyName);

            var filter = new ConfiguratorFilter(propertyName, filterValue);
            lock (_filtersLock)
            {
                _filters.Add(filter);
            }
            // The removal above runs with applyFilters false, so Filtered is rebuilt only once per
            // call. When a filter is replaced, FilterRemoved is raised before FilterAdded.
            ApplyFilters();

            // Raised after Filtered has been rebuilt, so handlers see the new result.
            FilterAdded?.Invoke(this, (propertyName, filterValue));
        }

        /// <summary>
        /// Adds a single filter and applies it immediately.
        /// </summary>
        public void AddFilter(IConfiguratorFilter filter)
        {
            AddFilter(filter.PropertyName, filter.Value);
        }

        /// <summary>
        /// Removes a filter by property name and reapplies the filter set.
        /// </summary>
        public void RemoveFilter(string propertyName, bool applyFilters = false)
        {
            // An empty filter list returns at once, without raising FilterRemoved.
            var filters = GetFilters();
            if (!filters.Any())
            {
                return;
            }

            var filter = filters.FirstOrDefault(f => f.PropertyName.Equals(propertyName, StringComparison.OrdinalIgnoreCase));
            if (filter != null)
            {
                lock (_filtersLock)
                {
                    _filters.Remove(filter);
                }
                // Defaults to false, so Filtered still reflects the removed filter unless the
                // caller passes true or applies filters afterwards.
                if (applyFilters)
                {
                    ApplyFilters();
                }
                FilterRemoved?.Invoke(this, (filter.PropertyName, filter.Value));
            }
        }

        /// <summary>
        /// Clears all filters and resets the filtered collection.
        /// </summary>
        public void Clear(IEnumerable<(string PropertyName, string Value)> filtersOverrides = null)
        {
            // Without overrides this list stays empty, so every filter is dropped and Filtered
            // becomes a copy of All.
            IList<IConfiguratorFilter> baseFilters = new List<IConfiguratorFilter>();

            // Duplicate property names in the overrides collapse to the last value,
            // case-insensitively: (Width, "a") then (width, "b") gives Width = "b".
            if (filtersOverrides != null && filtersOverrides.Any())
            {
                // Build a dictionary of the filters overrides, ignoring case on the property name.
                var filtersOverridesDictionary = filtersOverrides
                    .GroupBy(f => f.PropertyName, StringComparer.OrdinalIgnoreCase)
                    .ToDictionary(g => g.Key, g => g.Last().Value, StringComparer.OrdinalIgnoreCase);

                // Override the filter values of the base filters.
                foreach (var baseFilter in GetFilters())
                {
                    if (filtersOverridesDictionary.TryGetValue(baseFilter.PropertyName, out var filterValueOverride))
                    {
                        // A null override keeps the current value. The existing filter object is
                        // changed in place, so earlier GetFilters snapshots that hold it also see
                        // the new value.
                        baseFilter.Value = filterValueOverride ?? baseFilter.Value;
                        baseFilters.Add(baseFilter);
                        // Removing matched keys leaves only overrides for properties that had no
                        // filter yet.
                        filtersOverridesDictionary.Remove(baseFilter.PropertyName);
                    }
                    else
                    {
                        baseFilters.Add(baseFilter);
                    }
                }

                // Add the rest of the filters that were not specified in the base filters.
                foreach (var filter in filtersOverridesDictionary)
                {
                    // These names are not checked against the known property names. A filter for a
                    // property the configuration lacks is skipped during filtering and so has no
                    // effect.
                    baseFilters.Add(new ConfiguratorFilter(filter.Key, filter.Value ?? ""));
                }
            }

            lock (_filtersLock)
            {
                // The list is replaced rather than cleared, so snapshots already handed out keep
                // the old set.
                _filters = baseFilters;
                ApplyFilters();
            }

            // Raised even when overrides leave filters in place.
            FiltersCleared?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Determines whether a filter exists for the specified property name.
        /// </summary>
        public bool Contains(string propertyName)
        {
            return GetFilters().Any(f =>
                f.PropertyName.Equals(propertyName, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerable<TConfiguration> FilterConfigurations(IEnumerable<TConfiguration> configurations, IEnumerable<IConfiguratorFilter> filters)
        {
            return ConfiguratorFilteringUtils.FilterConfigurations(configurations, filters);
        }

        /// <summary>
        /// Gets the current filter value for the specified property name.
        /// </summary>
        public string GetFilterValue(string propertyName)
        {
            return GetFilters()
                .FirstOrDefault(f => f.PropertyName.Equals(propertyName, StringComparison.OrdinalIgnoreCase))?
                .Value ?? "";
        }

        private void ApplyFilters()
        {
            // FilterConfigurations yields lazily. Matching therefore happens inside the loop
            // below, after Filtered has been cleared, which is fine because it reads All, not
            // Filtered.
            lock (_filtersLock)
            {
                var filtered = FilterConfigurations(All, _filters);
                Filtered.Clear();
                foreach (var item in filtered)
                {
                    Filtered.Add(item);
                }
            }
        }

        /// <summary>
        /// Releases resources used by the filtering service.
        /// </summary>
        public void Dispose()
        {
            // Only sets the flag; this class holds no subscriptions to release.
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            GC.SuppressFinalize(this);
        }
    
    }
}
