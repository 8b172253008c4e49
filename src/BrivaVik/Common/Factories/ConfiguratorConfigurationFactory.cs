using FennoLio.Configurator.Abstractions;
using FennoLio.Configurator.Models;
using FennoLio.Core.Configurators.Common.Abstractions;
using BrivaVik.Common.Abstractions;
using BrivaVik.Common.Entites.Plate;
using BrivaVik.Common.Entites.WA;
using System;

namespace BrivaVik.Common.Factories
{
    /// <summary>
    /// Describes the configurator of a catalogue: Range is the key property, and the other
    /// selectors narrow the configurations of the chosen range. Code and Country get no selector;
    /// the country is applied as a filter.
    /// </summary>
    public static class ConfiguratorConfigurationFactory
    {
        public const string KeyPropertyName = nameof(WaConfiguration.Range);

        /// <summary>
        /// Selectors in display order, the key property first. Material precedes MaterialQuality,
        /// because the container finds a selector by the first control name containing the
        /// property name.
        /// </summary>
        private static readonly string[] s_waProperties =
        {
            nameof(WaConfiguration.Range),
            nameof(WaConfiguration.Category),
            nameof(WaConfiguration.MountingMode),
            nameof(WaConfiguration.Material),
            nameof(WaConfiguration.Colour),
            nameof(WaConfiguration.RalNumber),
            nameof(WaConfiguration.SurfaceFinishing)
        };

        private static readonly string[] s_plateProperties =
        {
            nameof(PlateConfiguration.Range),
            nameof(PlateConfiguration.Category),
            nameof(PlateConfiguration.MountingMode),
            nameof(PlateConfiguration.Material),
            nameof(PlateConfiguration.MaterialQuality),
            nameof(PlateConfiguration.Colour),
            nameof(PlateConfiguration.RalNumber),
            nameof(PlateConfiguration.CenterToCenterDistance),
            nameof(PlateConfiguration.Module),
            nameof(PlateConfiguration.Stack),
            nameof(PlateConfiguration.Shape),
            nameof(PlateConfiguration.Led),
            nameof(PlateConfiguration.Label),
            nameof(PlateConfiguration.DoubleSocket),
            nameof(PlateConfiguration.Size),
            nameof(PlateConfiguration.SurfaceFinishing)
        };

        /// <summary>
        /// Only WaConfiguration and PlateConfiguration have a configurator; any other type throws.
        /// </summary>
        public static IContainerConfiguration Create<T>()
            where T : class, IConfiguratorConfiguration, IWaConfiguration, new()
        {
            string[] properties = typeof(T) switch
            {
                Type t when t == typeof(WaConfiguration) => s_waProperties,
                Type t when t == typeof(PlateConfiguration) => s_plateProperties,
                _ => throw new ArgumentOutOfRangeException(nameof(T), $"No configurator is defined for {typeof(T).Name}.")
            };

            return new ContainerConfiguration<T>(KeyPropertyName, properties)
            {
                ColumnWidthBreakpoint = 220,
                ConfiguratorDropDownWidth = 0,
                EnableDynamicResize = true,
                EdgeMarginLeft = 8,
                EdgeMarginRight = 8,
                ComboBoxPlaceholder = "Select...",
                PropertyGridConfiguration = new PropertyGridConfiguration()
            };
        }
    }
}
