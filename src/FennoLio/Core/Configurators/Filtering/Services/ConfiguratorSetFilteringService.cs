using System;
using System.Collections.Generic;
using System.Linq;
using FennoLio.Core.Common;
using FennoLio.Core.Common.Abstractions;
using FennoLio.Core.Configurators.Common.Abstractions;
using FennoLio.Core.Configurators.Filtering.Abstractions;
using FennoLio.Core.Configurators.Filtering.Models;
using FennoLio.Core.Configurators.Repository;
using FennoLio.Core.Extensions;
using FennoLio.Core.User;
using System.Reflection;

namespace FennoLio.Core.Configurators.Filtering.Services
{
    /// <summary>
    /// Service responsible for managing filtering across multiple configurator types.
    /// Handles filter application, country-based filtering, and coordinates filtering operations.
    /// </summary>
    public class ConfiguratorSetFilteringService<TUserSettings> : IConfiguratorSetFilteringService, IDisposable
        where TUserSettings : class, IUserSettings, new()
    {
        private readonly IConfiguratorSetRepository _repository;
        private readonly IUserService<TUserSettings> _user;
        /// <summary>
        /// One lock covers the filter lists of every configuration type.
        /// </summary>
        private readonly object _filtersLock;
        private bool _disposed;
        /// <summary>
        /// Every public member except Initialize and Dispose checks this flag and throws until
        /// Initialize has finished.
        /// </summary>
        private bool _initialized = false;
        /// <summary>
        /// Keyed by the exact Type passed to Initialize; a subtype or interface gets no entry.
        /// </summary>
        private readonly Dictionary<Type, List<IConfiguratorFilter>> _filters;
        private readonly Dictionary<Type, List<string>> _propertyNames;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfiguratorSetFilteringService{TUserSettings}"/> class.
        /// </summary>
        /// <param name="repository">Repository for accessing configurator data</param>
        /// <param name="userService">Service for accessing user settings and preferences</param>
        public ConfiguratorSetFilteringService(
            IConfiguratorSetRepository repository,
            IUserService<TUserSettings> userService)
        {
            _repository = repository;
            _user = userService;
            _filtersLock = new object();
            _filters = new Dictionary<Type, List<IConfiguratorFilter>>();
            _propertyNames = new Dictionary<Type, List<string>>();
        }


        /// <summary>
        /// Occurs when a filter is added.
        /// </summary>
        public event EventHandler<(string PropertyName, string Value, Type ConfigurationType)> FilterAdded;

        /// <summary>
        /// Gets the filters for the specified configuration type.
        /// </summary>
        /// <typeparam name="TConfiguration">The configuration type to filter.</typeparam>
        /// <returns>An enumerable of filters applicable to the configuration type.</returns>
        public IEnumerable<IConfiguratorFilter> GetFiltersForConfiguration<TConfiguration>() where TConfiguration : class, IConfiguratorConfiguration, new()
        {
            ThrowIfNotInitialized();
            lock (_filtersLock)
            {
                if (_filters.TryGetValue(typeof(TConfiguration), out var configurationFilters))
                {
                    // A copy taken under the lock, so a country change cannot alter it while the
                    // caller reads it.
                    return configurationFilters.ToList();
                }
            }

            return Array.Empty<IConfiguratorFilter>();
        }

        /// <summary>
        /// Gets all filters currently applied across all configuration types.
        /// </summary>
        /// <returns>A read-only collection of all filters.</returns>
        public IEnumerable<IConfiguratorFilter> GetAllFilters()
        {
            ThrowIfNotInitialized();
            lock (_filtersLock)
            {
                var filters = new List<IConfiguratorFilter>();
                filters.AddRange(_filters.Values.SelectMany(f => f));
                // A copy, unlike GetFiltersForConfiguration, so the result does not change
                // afterwards.
                return new FreezingList<IConfiguratorFilter>(filters);
            }
        }

        /// <summary>
        /// Initializes the service with the specified configuration types to enable filtering capabilities.
        /// Sets up filter storage for each type and applies default country filtering.
        /// </summary>
        /// <param name="configurationTypes">Collection of configuration types to initialize filtering for</param>
        /// <exception cref="InvalidOperationException">Thrown when service is already initialized</exception>
        /// <exception cref="ArgumentException">Thrown when a type doesn't implement IConfiguratorConfiguration</exception>
        public void Initialize(IEnumerable<Type> configurationTypes)
        {
            // The service can be initialized only once; there is no way to add types later.
            if (_initialized)
            {
                throw new InvalidOperationException("ConfiguratorSetFilteringService is already initialized.");
            }

            // If a type fails the check, the types before it are already registered but
            // _initialized stays false. A type listed twice gets a fresh, empty filter list.
            foreach (var type in configurationTypes)
            {
                if (!typeof(IConfiguratorConfiguration).IsAssignableFrom(type))
                {
                    throw new ArgumentException($"Type {type.Name} does not implement IConfiguratorConfiguration.");
                }
                _filters[type] = new List<IConfiguratorFilter>();
                // Property names are captured once here and used to validate every later filter
                // for this type.
                _propertyNames[type] = type.GetProperties().Select(p => p.Name).ToList();
            }

            // Must be set before the country filter is added, because AddFilterForAll calls
            // ThrowIfNotInitialized. The country handler is attached only after that first filter
            // exists.
            _initialized = true;

            // Add the current user's country filter to all configurators.
            AddFilterForAll(GetCurrentCountryFilter());
            // Subscribe to the user's country change event.
            _user.CountryChanging += OnCountryChanged;
        }

        /// <summary>
        /// Adds a filter to all configuration types managed by this service.
        /// </summary>
        /// <param name="filter">The filter to apply to all configurations</param>
        /// <exception cref="InvalidOperationException">Thrown when service is not initialized</exception>
        /// <exception cref="ArgumentNullException">Thrown when filter is null</exception>
        public void AddFilterForAll(IConfiguratorFilter filter)
        {
            ThrowIfNotInitialized();
            filter.ThrowIfNull(nameof(filter));
            AddFilterForAll(filter.PropertyName, filter.Value);
        }

        /// <summary>
        /// Adds a filter to all configuration types using property name and value.
        /// Uses reflection to invoke the generic AddFilterForConfiguration method for each type.
        /// </summary>
        /// <param name="propertyName">Name of the property to filter on</param>
        /// <param name="filterValue">Value to filter by</param>
        /// <exception cref="InvalidOperationException">Thrown when service is not initialized</exception>
        public void AddFilterForAll(string propertyName, string filterValue)
        {
            ThrowIfNotInitialized();
            // Iterates the repository's types, not the ones passed to Initialize. A repository
            // type that was not registered makes AddFilterForConfiguration throw; Invoke wraps
            // that exception in a TargetInvocationException.
            foreach (var type in _repository.GetAllTypes())
            {
                // Selects the (string, string) overload, not the IConfiguratorFilter one. The
                // lookup does not depend on the loop variable, so it yields the same method for
                // every type.
                var method = typeof(ConfiguratorSetFilteringService<TUserSettings>)
                    .GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(m => m.Name == nameof(AddFilterForConfiguration) && m.IsGenericMethodDefinition && m.GetParameters().Length == 2 && m.GetParameters()[0].ParameterType == typeof(string) && m.GetParameters()[1].ParameterType == typeof(string));

                // MakeGenericMethod throws ArgumentException for a type that is not a class with a
                // parameterless constructor implementing IConfiguratorConfiguration.
                var genericMethod = method?.MakeGenericMethod(type);
                if (genericMethod is null)
                    continue;

                genericMethod.Invoke(this, new Object[] { propertyName, filterValue });
            }
        }
   
        /// <summary>
        /// Adds a filter for a specific configuration type.
        /// Validates the property name against available properties for the type.
        /// </summary>
        /// <typeparam name="TConfiguration">Configuration type to add filter for</typeparam>
        /// <param name="propertyName">Name of the property to filter on</param>
        /// <param name="filterValue">Value to filter by</param>
        /// <exception cref="InvalidOperationException">Thrown when service is not initialized or configuration type not found</exception>
        public void AddFilterForConfiguration<TConfiguration>(string propertyName, string filterValue) where TConfiguration : class, IConfiguratorConfiguration, new()
        {
            ThrowIfNotInitialized();
            propertyName.ThrowIfNullOrWhiteSpace(nameof(propertyName));
            filterValue.ThrowIfNullOrWhiteSpace(nameof(filterValue));

            // A type missing from _propertyNames gives null and returns below, before the
            // not-initialized-type exception further down is reached.
            var propertyNames = _propertyNames.FirstOrDefault(kvp => kvp.Key == typeof(TConfiguration)).Value;

            //Check if the property name is valid
            if (propertyNames is null || (!propertyNames.Contains(propertyName, StringComparer.OrdinalIgnoreCase) && !propertyName.Equals("Country", StringComparison.OrdinalIgnoreCase)))
            {
                // "Country" is accepted for every type, even one without such a property.
                // Filtering then skips it for that type, so it has no effect there.
                return;
            }

            var newFilter = new ConfiguratorFilter(propertyName, filterValue);
            lock (_filtersLock)
            {
                if (_filters.TryGetValue(typeof(TConfiguration), out var filters))
                {
                    var existingFilter = filters.FirstOrDefault(f => f.PropertyName.Equals(propertyName, StringComparison.OrdinalIgnoreCase));
                    if (existingFilter != null)
                    {
                        // Updated in place, so each property has at most one filter per type and
                        // references already handed out see the new value.
                        existingFilter.Value = filterValue;
                    }
                    else
                    {
                        filters.Add(newFilter);
                    }
                }
                else
                {
                    throw new InvalidOperationException($"Configuration type {typeof(TConfiguration).Name} is not passed on initialization.");
                }
            }

            // Runs outside the lock; ApplyFiltersForConfiguration takes the lock itself.
            ApplyFiltersForConfiguration<TConfiguration>();
            FilterAdded?.Invoke(this, (propertyName, filterValue, typeof(TConfiguration)));
        }

        /// <summary>
        /// Adds a filter for a specific configuration type using an existing filter object.
        /// </summary>
        /// <typeparam name="TConfiguration">Configuration type to add filter for</typeparam>
        /// <param name="filter">The filter to apply</param>
        /// <exception cref="InvalidOperationException">Thrown when service is not initialized</exception>
        /// <exception cref="ArgumentNullException">Thrown when filter is null</exception>
        public void AddFilterForConfiguration<TConfiguration>(IConfiguratorFilter filter)
            where TConfiguration : class, IConfiguratorConfiguration, new()
        {
            ThrowIfNotInitialized();
            filter.ThrowIfNull(nameof(filter));
            AddFilterForConfiguration<TConfiguration>(filter.PropertyName, filter.Value);
        }

        /// <summary>
        /// Applies filters to a specific configuration type and updates the repository with filtered results.
        /// </summary>
        /// <typeparam name="TConfiguration">Configuration type to apply filters to</typeparam>
        /// <exception cref="InvalidOperationException">Thrown when service is not initialized</exception>
        public void ApplyFiltersForConfiguration<TConfiguration>() where TConfiguration : class, IConfiguratorConfiguration, new()
        {
            ThrowIfNotInitialized();
            lock (_filtersLock)
            {
                // With no filters, SetFiltered is not called, so the repository keeps whatever
                // filtered result it last received.
                if (!_filters.TryGetValue(typeof(TConfiguration), out var filters) || !filters.Any())
                {
                    return;
                }

                var configurations = _repository.GetAll<TConfiguration>();

                if (configurations is null || !configurations.Any())
                {
                    return;
                }

                var filtered = FilterConfigurations(configurations, filters);

                // ToList forces the lazy filtering to run while the lock is still held.
                _repository.SetFiltered(filtered.ToList());
            }
        }

        /// <summary>
        /// Filters configurations using the specified filters without applying them to the repository.
        /// This is a utility method for filtering that doesn't modify the filtering service state.
        /// </summary>
        /// <typeparam name="TConfiguration">Configuration type to filter</typeparam>
        /// <param name="configurations">Configurations to filter</param>
        /// <param name="filters">Filters to apply</param>
        /// <returns>Filtered configurations</returns>
        /// <exception cref="InvalidOperationException">Thrown when service is not initialized</exception>
        public IEnumerable<TConfiguration> FilterConfigurations<TConfiguration>(IEnumerable<TConfiguration> configurations, IEnumerable<IConfiguratorFilter> filters) where TConfiguration : class, IConfiguratorConfiguration, new()
        {
            ThrowIfNotInitialized();
            return ConfiguratorFilteringUtils.FilterConfigurations(configurations, filters);
        }

        /// <summary>
        /// Gets the current filter value for the specified property name in a configuration type.
        /// </summary>
        /// <typeparam name="TConfiguration">Configuration type to get filter value from</typeparam>
        /// <param name="propertyName">Property name to get filter value for</param>
        /// <returns>Current filter value or empty string if no filter exists</returns>
        /// <exception cref="InvalidOperationException">Thrown when service is not initialized</exception>
        public string GetFilterValueForConfiguration<TConfiguration>(string propertyName) where TConfiguration : class, IConfiguratorConfiguration, new()
        {
            ThrowIfNotInitialized();
            propertyName.ThrowIfNullOrWhiteSpace(nameof(propertyName));
            lock (_filtersLock)
            {
                if (_filters.TryGetValue(typeof(TConfiguration), out var filters))
                {
                    return filters
                        .FirstOrDefault(f => f.PropertyName.Equals(propertyName, StringComparison.OrdinalIgnoreCase))?
                        .Value ?? string.Empty;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Handles country change events by clearing existing country filters and applying new ones.
        /// Called when the user's selected country changes.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="country">New country value</param>
        /// <exception cref="ArgumentNullException">Thrown when country is null</exception>
        private void OnCountryChanged(object sender, FennoLio.Core.Common.Models.Country country)
        {
            // A null country throws inside the event handler, so the exception reaches whoever
            // raised CountryChanging.
            country.ThrowIfNull(nameof(country));
            ClearAndApplyCountryFilter(country);
        }

        /// <summary>
        /// Clears all existing filters and applies a new country filter to all configuration types.
        /// </summary>
        /// <param name="country">Country to filter by</param>
        private void ClearAndApplyCountryFilter(FennoLio.Core.Common.Models.Country country)
        {
            lock (_filtersLock)
            {
                // Clears every filter of every type, user-added ones included, not just Country;
                // only the new country filter remains afterwards.
                _filters.ToList().ForEach(kvp =>
                {
                    _filters[kvp.Key].Clear();
                });
                // The nested calls take _filtersLock again. Monitor locks are re-entrant on the
                // same thread, so this does not block.
                AddFilterForAll(new ConfiguratorFilter("Country", country.Code));
            }
        }

        /// <summary>
        /// Creates a filter for the current user's country setting.
        /// </summary>
        /// <returns>Filter containing the current country filter</returns>
        private IConfiguratorFilter GetCurrentCountryFilter()
        {
            // The returned country is dereferenced without a null check, so GetCountry must return
            // a country.
            var country = _user.GetCountry();
            return new ConfiguratorFilter("Country", country.Code);
        }

        /// <summary>
        /// Releases resources used by the filtering service and unsubscribes from events.
        /// </summary>
        public void Dispose()
        {
            // A service that was never initialized has nothing to release.
            if (_disposed || !_initialized)
            {
                return;
            }
            // Detaching the handler stops country changes from rewriting the filters after
            // disposal.
            _user.CountryChanging -= OnCountryChanged;

            _disposed = true;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Validates that the service has been initialized before performing operations.
        /// </summary>
        /// <exception cref="InvalidOperationException">Thrown when service is not initialized</exception>
        public void ThrowIfNotInitialized()
        {
            if (!_initialized)
            {
                throw new InvalidOperationException("ConfiguratorSetFilteringService is not initialized.");
            }
        }
    }
}
