using FennoLio.Core.Configurators.Common.Abstractions;

namespace FennoLio.UI.Configurators;

/// <summary>
/// One configuration property shown as a selector. Name must be a public property of the
/// configuration type, because the selectors read their values by that name.
/// </summary>
public class ConfiguratorPropertyDefinition
{
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// Decides the kind of selector. The container sets its handler and reset command.
    /// </summary>
    public IConfiguratorControl Control { get; set; }

    /// <summary>
    /// The key property picks the build definition, so each definition has exactly one.
    /// </summary>
    public bool IsKeyProperty { get; set; }
}
