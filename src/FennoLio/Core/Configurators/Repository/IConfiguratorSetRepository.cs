/*
 * Declares a store of configurations kept by type, each with a full and a filtered list, read
 * either generically for one type or non-generically.
 */
using System;
using System.Collections.Generic;
using FennoLio.Core.Configurators.Common.Abstractions;

namespace FennoLio.Core.Configurators.Repository
{
    /// <summary>
    /// Holds all and filtered configurations of several types, one bucket per type.
    /// </summary>
    public interface IConfiguratorSetRepository
    {
        void Add<TConfiguration>(IList<TConfiguration> configurations) where TConfiguration : class, IConfiguratorConfiguration, new();

        IEnumerable<TConfiguration> GetAll<TConfiguration>() where TConfiguration : class, IConfiguratorConfiguration, new();

        /// <summary>
        /// Non-generic overloads yield items typed only as IConfiguratorConfiguration.
        /// </summary>
        IEnumerable<IConfiguratorConfiguration> GetAll();

        IEnumerable<Type> GetAllTypes();

        IEnumerable<TConfiguration> GetFiltered<TConfiguration>() where TConfiguration : class, IConfiguratorConfiguration, new();

        IEnumerable<IConfiguratorConfiguration> GetFiltered();

        void Initialize();

        void Validate();

        /// <summary>
        /// Takes a List for one type's filtered configurations, whereas Add accepts any IList.
        /// </summary>
        void SetFiltered<TConfiguration>(List<TConfiguration> filteredTypes) where TConfiguration : class, IConfiguratorConfiguration, new();
    }
}
