/*
 * Keeps configuration objects of several types in two dictionaries keyed by configuration type.
 * _all grows through Add, while _filtered holds a per-type subset that SetFiltered replaces
 * outright. Typed getters cast the stored list back to the requested type and return an empty
 * sequence for a type never stored. Untyped getters flatten the lists of every type into one
 * sequence. Initialize and Validate throw unless a derived class overrides them.
 */
using FennoLio.Core.Configurators.Common.Abstractions;
using FennoLio.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FennoLio.Core.Configurators.Repository
{
    public class ConfiguratorSetRepositoryBase : IConfiguratorSetRepository
    {
        private readonly Dictionary<Type, List<IConfiguratorConfiguration>> _all = [];
        private readonly Dictionary<Type, List<IConfiguratorConfiguration>> _filtered = [];

        public void Add<TConfiguration>(IList<TConfiguration> configurations) where TConfiguration : class, IConfiguratorConfiguration, new()
        {
            // A null or empty list throws ArgumentNullException, so an empty batch never creates a
            // key.
            configurations.ThrowIfNullOrEmpty();

            var type = typeof(TConfiguration);

            if (_all.ContainsKey(type) is false)
                _all[type] = [];

            // Appends rather than replaces, so adding the same batch twice stores it twice. The
            // key is the type argument TConfiguration, not each item's runtime type.
            _all[type].AddRange(configurations.Cast<IConfiguratorConfiguration>());
        }

        // Typed retrieval
        public IEnumerable<TConfiguration> GetAll<TConfiguration>() where TConfiguration : class, IConfiguratorConfiguration, new()
        {
            if (_all.TryGetValue(typeof(TConfiguration), out var list))
                return list.Cast<TConfiguration>();

            return [];
        }

        // Non-typed retrieval
        public IEnumerable<IConfiguratorConfiguration> GetAll()
        {
            return _all.Values.SelectMany(configs => configs);
        }

        public IEnumerable<Type> GetAllTypes()
        {
            return _all.Keys;
        }

        public IEnumerable<TConfiguration> GetFiltered<TConfiguration>() where TConfiguration : class, IConfiguratorConfiguration, new()
        {
            if (_filtered.TryGetValue(typeof(TConfiguration), out var list))
                return list.Cast<TConfiguration>();

            return [];
        }

        public IEnumerable<IConfiguratorConfiguration> GetFiltered()
        {
            return _filtered.Values.SelectMany(configs => configs);
        }

        public virtual void Initialize()
        {
            throw new NotImplementedException("Initialize must be implemented in derived classes.");
        }

        public virtual void Validate()
        {
            throw new NotImplementedException("Validate must be implemented in derived classes.");
        }

        public void SetFiltered<TConfiguration>(List<TConfiguration> filteredTypes) where TConfiguration : class, IConfiguratorConfiguration, new()
        {
            // Stores a copy under this type, replacing any earlier filtered list, so later changes
            // to filteredTypes do not reach the repository. An empty list leaves an empty entry
            // rather than removing the key.
            _filtered[typeof(TConfiguration)] = [.. filteredTypes.Cast<IConfiguratorConfiguration>()];
        }
    }
}
