using System.Collections.Generic;
using FennoLio.Core.Configurators.Common.Abstractions;

namespace FennoLio.Core.Configurators.Repository
{
    /// <summary>
    /// Holds the configurations of one type. InitializeData loads them, and Validate checks them.
    /// </summary>
    public interface IConfiguratorRepository<TConfiguration> where TConfiguration : class, IConfiguratorConfiguration, new()
    {
        IEnumerable<TConfiguration> Configurations { get; }

        void InitializeData();

        void Validate();
    }
}
