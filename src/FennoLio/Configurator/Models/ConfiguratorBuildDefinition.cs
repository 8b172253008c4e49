using System.Collections.Generic;
using FennoLio.UI.Configurators;

namespace FennoLio.Configurator.Models;

/// <summary>
/// The selectors shown for one value of the key property. Exactly one of the properties must be
/// the key property; the container throws when none is.
/// </summary>
public class ConfiguratorBuildDefinition
{
    /// <summary>
    /// The key property value this definition is built for, e.g. "Socket".
    /// </summary>
    public string KeyValue { get; set; } = string.Empty;

    /// <summary>
    /// One selector per property, in display order. A list, so every enumeration yields the same
    /// definition objects: the container sets the controls' handlers on the objects it reads here.
    /// </summary>
    public IReadOnlyList<ConfiguratorPropertyDefinition> Properties { get; set; } = [];
}
