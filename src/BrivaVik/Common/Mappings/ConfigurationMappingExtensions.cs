/*
 * Converts any configuration that is both a configurator configuration and a Wa configuration into
 * a ConfigurationDto that carries only its code and country.
 */
using FennoLio.Core.Configurators.Common.Abstractions;

using BrivaVik.Common.Abstractions;
using BrivaVik.Common.Dtos;


namespace BrivaVik.Common.Mappings
{
    public static class ConfigurationMappingExtensions
    {
        /// <summary>
        /// The two interface constraints together supply Code and Country, and no other property is
        /// copied.
        /// </summary>
        public static ConfigurationDto ToDto<TConfiguration>(this TConfiguration configuration)
         where TConfiguration : IConfiguratorConfiguration, IWaConfiguration
        {
            return new ConfigurationDto(configuration.Code, configuration.Country);
        }
    }
}
