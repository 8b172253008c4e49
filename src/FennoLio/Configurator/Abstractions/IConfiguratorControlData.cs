/*
 * Gives a configurator control a settable name, a settable enabled flag and a read-only property
 * definition.
 */
using FennoLio.UI.Configurators;

namespace FennoLio.Configurator.Abstractions;

public interface IConfiguratorControlData
{
    string Name { get; set; }
    bool IsEnabled { get; set; }
    ConfiguratorPropertyDefinition PropertyDefinition { get; }
}
