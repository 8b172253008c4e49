/*
 * Holds layout settings for a configurator container, such as the breakpoint, widths, margins and
 * placeholder text. It also resolves build definitions by a key value: a key property name, a map
 * from key to type, a type lookup for one key, and either every build definition or the one for a
 * given key.
 */
using System;
using System.Collections.Generic;
using FennoLio.Configurator.Models;
using FennoLio.Core.Extensions;
using FennoLio.Core.WA;
using Grid = System.Windows.Controls.Grid;

namespace FennoLio.Configurator.Abstractions;

public interface IContainerConfiguration
{
    double ColumnWidthBreakpoint { get; set; }
    int ConfiguratorDropDownWidth { get; set; }
    bool EnableDynamicResize { get; set; }
    double EdgeMarginLeft { get; set; }
    double EdgeMarginRight { get; set; }
    string ComboBoxPlaceholder { get; set; }
    PropertyGridConfiguration PropertyGridConfiguration { get; set; }

    string GetKeyPropertyName();
    Dictionary<string, Type> GetKeyProperties();
    Type GetKeyPropertyType(string keyValue);
    IList<ConfiguratorBuildDefinition> GetBuildDefinitions();
    ConfiguratorBuildDefinition GetBuildDefinition(string keyValue);
}
