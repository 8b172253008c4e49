using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FennoLio.Configurator.Abstractions;
using FennoLio.Core.Configurators.Common.Abstractions;
using FennoLio.Core.Configurators.Common.Enums;
using FennoLio.Core.Extensions;

namespace FennoLio.Configurator.Services;

/// <summary>
/// The selector state that ContainerBuilder keeps in step with the filtered configurations. It
/// works on the control data only, which the drop-downs are bound to.
/// </summary>
public static class ControlsDataUpdater
{
    /// <summary>
    /// Fills each combo box with the values it may take. The key combo box offers every key value.
    /// The others offer the distinct non-empty values of their property among the configurations,
    /// in natural order ("2" before "10"). With a selected configuration, each combo box shows its
    /// value. Otherwise a combo box shows a value only when the configurations allow just one.
    /// </summary>
    public static void SetItemsSourceAndSelection<T>(
        IEnumerable<T> configurations,
        IEnumerable<IConfiguratorControlData> controlsData,
        IEnumerable<string> keyPropertyValues,
        T? selected = null)
        where T : class, IConfiguratorConfiguration
    {
        var configurationList = configurations.ToList();
        foreach (var data in controlsData)
        {
            if (data is not IConfiguratorComboBoxData comboBoxData)
            {
                continue;
            }

            var propertyName = data.PropertyDefinition.Name;
            var values = GetDistinctValues(configurationList, propertyName);
            var items = data.PropertyDefinition.IsKeyProperty ? keyPropertyValues.ToList() : values;

            // The items go first: replacing them clears the combo box selection.
            comboBoxData.ItemsSource = new ObservableCollection<string>(items);
            comboBoxData.SelectedItem = selected != null
                ? selected.GetPropertyValue(propertyName)
                : values.Count == 1 ? values[0] : null;
        }
    }

    /// <summary>
    /// The key combo box is always enabled; any other combo box only while it has values to offer.
    /// </summary>
    public static void UpdateIsEnabled(IEnumerable<IConfiguratorControlData> controlsData)
    {
        foreach (var data in controlsData)
        {
            if (data is IConfiguratorComboBoxData comboBoxData)
            {
                data.IsEnabled = data.PropertyDefinition.IsKeyProperty || comboBoxData.ItemsSource.Count > 0;
            }
        }
    }

    /// <summary>
    /// The data of the property's control of the given type; the name match ignores case. Null
    /// when there is none.
    /// </summary>
    public static IConfiguratorControlData? GetControlData(
        IEnumerable<IConfiguratorControlData> controlsData,
        string propertyName,
        ControlType type)
    {
        return controlsData.FirstOrDefault(d =>
            d.PropertyDefinition.Control.Type == type
            && d.PropertyDefinition.Name.Equals(propertyName, StringComparison.OrdinalIgnoreCase));
    }

    private static List<string> GetDistinctValues<T>(IEnumerable<T> configurations, string propertyName)
        where T : class, IConfiguratorConfiguration
    {
        return configurations
            .Select(c => c.GetPropertyValue(propertyName))
            .Where(v => !string.IsNullOrWhiteSpace(v))
            .Distinct(StringComparer.Ordinal)
            .OrderBy(v => v.PadNumbers(), StringComparer.Ordinal)
            .ToList();
    }
}
