using System;
using System.Collections.Generic;
using FennoLio.Core.Configurators.Common.Abstractions;
using FennoLio.Core.Configurators.Filtering.Abstractions;

namespace FennoLio.Configurator.Controls;

/// <summary>
/// Raised after the applied filters changed: the filters now applied and the configurations
/// that match them.
/// </summary>
public class FiltersChangedEventArgs : EventArgs
{
    public FiltersChangedEventArgs(
        IReadOnlyList<IConfiguratorFilter> filters,
        IEnumerable<IConfiguratorConfiguration> filtered)
    {
        Filters = filters;
        Filtered = filtered;
    }

    public IReadOnlyList<IConfiguratorFilter> Filters { get; }

    public IEnumerable<IConfiguratorConfiguration> Filtered { get; }
}
