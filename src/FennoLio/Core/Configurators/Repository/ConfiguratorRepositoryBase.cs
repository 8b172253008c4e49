/*
 * Base for a repository of one configuration type: it exposes a read-only Configurations sequence
 * that starts empty. Its InitializeData and Validate throw NotImplementedException unless a
 * derived class overrides them.
 */
using FennoLio.Core.Configurators.Common.Abstractions;
using System.Collections.Generic;

namespace FennoLio.Core.Configurators.Repository
{
    public class ConfiguratorRepositoryBase<TConfiguration> : IConfiguratorRepository<TConfiguration>
        where TConfiguration : class, IConfiguratorConfiguration, new()
    {
        public IEnumerable<TConfiguration> Configurations { get; } = [];

        public virtual void InitializeData()
        {
            throw new System.NotImplementedException("InitializeData must be implemented in derived classes.");
        }
        public virtual void Validate()
        {
            throw new System.NotImplementedException("Validate must be implemented in derived classes.");
        }
    }
}
