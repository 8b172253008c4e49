/*
 * Fills a WPF Grid from one build definition. propertiesFilter is an optional list of property
 * names and defaults to null.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using FennoLio.Configurator.Models;

namespace FennoLio.Configurator.Abstractions;

public interface IConfiguratorContainerBuilderService
{
    void Build(Grid containerGrid, ConfiguratorBuildDefinition buildDefinition,
        IEnumerable<string> propertiesFilter = null);
}
