using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using FennoLio.Configurator.Abstractions;
using FennoLio.Configurator.Models;
using FennoLio.Core.Configurators.Common.Abstractions;
using FennoLio.Core.Configurators.Common.Enums;
using FennoLio.Core.Extensions;
using FennoLio.UI.Configurators;
using FennoLio.UI.Controls;

namespace FennoLio.Configurator.Services;

/// <summary>
/// Builds the selectors of a build definition into the container grid, one per property, bound
/// to the control data. Combo boxes are ConfiguratorDropDowns whose combo box is named
/// "{PropertyName}ComboBox" and raises the property's control handler when its drop-down closes.
/// The selectors fill the columns row by row; with dynamic resize, the column count follows the
/// grid width.
/// </summary>
internal class ContainerBuilder
{
    private readonly Grid _containerGrid;
    private readonly IContainerConfiguration _config;
    private readonly List<FrameworkElement> _cells = [];
    private readonly List<FrameworkElement> _controls = [];
    private ObservableCollection<IConfiguratorControlData> _controlsData = [];
    private int _columnCount;

    internal ContainerBuilder(Grid containerGrid, IContainerConfiguration config)
    {
        _containerGrid = containerGrid;
        _config = config;
        if (_config.EnableDynamicResize)
        {
            _containerGrid.SizeChanged += ContainerGrid_SizeChanged;
        }
    }

    private void ContainerGrid_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        // A later container over the same grid has replaced these selectors, so this builder
        // stops listening instead of piling up with every rebuild.
        if (_cells.Count > 0 && !_containerGrid.Children.Contains(_cells[0]))
        {
            _containerGrid.SizeChanged -= ContainerGrid_SizeChanged;
            return;
        }

        if (GetColumnCount() != _columnCount)
        {
            ArrangeCells();
        }
    }

    /// <summary>
    /// The input controls built last: the drop-downs' combo boxes, check boxes and sliders.
    /// </summary>
    internal IEnumerable<FrameworkElement> GetControls()
    {
        return _controls;
    }

    internal void BuildContainer<T>(
        IEnumerable<T> configurations,
        ConfiguratorBuildDefinition buildDefinition,
        ObservableCollection<IConfiguratorControlData> controlsData,
        IEnumerable<string> keyPropertyValues)
        where T : class, IConfiguratorConfiguration
    {
        _controlsData = controlsData;
        _containerGrid.Children.Clear();
        _cells.Clear();
        _controls.Clear();

        foreach (var property in buildDefinition.Properties)
        {
            var data = GetControlData(property.Name, property.Control.Type)
                ?? throw new InvalidOperationException($"Control data for {property.Name} not found.");
            var cell = CreateCell(property, data);
            _cells.Add(cell);
            _containerGrid.Children.Add(cell);
        }

        ArrangeCells();
        SetComoboBoxesItemsSourceAndSelection(configurations, controlsData, keyPropertyValues);
        ComboBoxesUpdateIsEnabled(controlsData);
    }

    /// <summary>
    /// Fills each combo box with the values it may take. The key combo box offers every key value.
    /// The others offer the distinct non-empty values of their property among the configurations,
    /// in natural order ("2" before "10"). With a selected configuration, each combo box shows its
    /// value. Otherwise a combo box shows a value only when the configurations allow just one.
    /// </summary>
    internal void SetComoboBoxesItemsSourceAndSelection<T>(
        IEnumerable<T> configurations,
        ObservableCollection<IConfiguratorControlData> controlsData,
        IEnumerable<string> keyPropertyValues,
        T? selected = null)
        where T : class, IConfiguratorConfiguration
    {
        _controlsData = controlsData;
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
    /// The data of the property's control of the given type; the name match ignores case. Null
    /// when there is none.
    /// </summary>
    internal IConfiguratorControlData? GetControlData(string propertyName, ControlType type)
    {
        return _controlsData.FirstOrDefault(d =>
            d.PropertyDefinition.Control.Type == type
            && d.PropertyDefinition.Name.Equals(propertyName, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// The key combo box is always enabled; any other combo box only while it has values to offer.
    /// </summary>
    internal void ComboBoxesUpdateIsEnabled(ObservableCollection<IConfiguratorControlData> controlsData)
    {
        foreach (var data in controlsData)
        {
            if (data is IConfiguratorComboBoxData comboBoxData)
            {
                data.IsEnabled = data.PropertyDefinition.IsKeyProperty || comboBoxData.ItemsSource.Count > 0;
            }
        }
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

    private FrameworkElement CreateCell(ConfiguratorPropertyDefinition property, IConfiguratorControlData data)
    {
        return property.Control.Type switch
        {
            ControlType.ComboBox => CreateDropDown(property, data),
            ControlType.CheckBox => CreateCheckBox(property, data),
            ControlType.NumberBox => CreateNumberBox(property, data),
            _ => throw new ArgumentOutOfRangeException($"Control type {property.Control.Type} is not supported.")
        };
    }

    private FrameworkElement CreateDropDown(ConfiguratorPropertyDefinition property, IConfiguratorControlData data)
    {
        if (data is IConfiguratorComboBoxData comboBoxData)
        {
            comboBoxData.PlaceholderText = _config.ComboBoxPlaceholder;
        }

        var dropDown = new ConfiguratorDropDown { DataContext = data };
        dropDown.ComboBox.Name = property.Name + "ComboBox";
        if (_config.ConfiguratorDropDownWidth > 0)
        {
            dropDown.Width = _config.ConfiguratorDropDownWidth;
            dropDown.HorizontalAlignment = HorizontalAlignment.Left;
        }

        if (property.Control.EventHandler != null)
        {
            dropDown.ComboBox.DropDownClosed += property.Control.EventHandler;
        }

        _controls.Add(dropDown.ComboBox);
        return dropDown;
    }

    private FrameworkElement CreateCheckBox(ConfiguratorPropertyDefinition property, IConfiguratorControlData data)
    {
        var checkBox = new CheckBox
        {
            Name = property.Name + "CheckBox",
            DataContext = data,
            VerticalAlignment = VerticalAlignment.Bottom
        };
        checkBox.SetBinding(CheckBox.ContentProperty, new Binding(nameof(IConfiguratorControlData.Name)));
        checkBox.SetBinding(CheckBox.IsEnabledProperty, new Binding(nameof(IConfiguratorControlData.IsEnabled)));
        checkBox.SetBinding(CheckBox.IsCheckedProperty,
            new Binding(nameof(ConfiguratorCheckBoxData.IsChecked)) { Mode = BindingMode.TwoWay });
        _controls.Add(checkBox);
        return checkBox;
    }

    private FrameworkElement CreateNumberBox(ConfiguratorPropertyDefinition property, IConfiguratorControlData data)
    {
        var numberData = (ConfiguratorNumberBoxData)data;
        var label = new TextBlock { Margin = new Thickness(0, 0, 0, 2) };
        label.SetBinding(TextBlock.TextProperty, new MultiBinding
        {
            StringFormat = "{0}: {1}",
            Bindings =
            {
                new Binding(nameof(ConfiguratorNumberBoxData.Name)),
                new Binding(nameof(ConfiguratorNumberBoxData.Value))
            }
        });

        var slider = new Slider
        {
            Name = property.Name + "NumberBox",
            Minimum = numberData.Min,
            Maximum = numberData.Max,
            SmallChange = numberData.Step,
            LargeChange = numberData.Step,
            TickFrequency = numberData.Step,
            IsSnapToTickEnabled = true
        };
        slider.SetBinding(Slider.ValueProperty, new Binding(nameof(ConfiguratorNumberBoxData.Value)) { Mode = BindingMode.TwoWay });
        slider.SetBinding(Slider.IsEnabledProperty, new Binding(nameof(ConfiguratorNumberBoxData.IsEnabled)));
        _controls.Add(slider);

        var panel = new StackPanel { DataContext = data };
        panel.Children.Add(label);
        panel.Children.Add(slider);
        return panel;
    }

    private int GetColumnCount()
    {
        var width = _containerGrid.ActualWidth - _config.EdgeMarginLeft - _config.EdgeMarginRight;
        if (_config.EnableDynamicResize && _config.ColumnWidthBreakpoint > 0 && width > 0)
        {
            return Math.Max(1, (int)(width / _config.ColumnWidthBreakpoint));
        }

        return Math.Max(1, (_config.PropertyGridConfiguration ?? new PropertyGridConfiguration()).ColumnCount);
    }

    private void ArrangeCells()
    {
        var layout = _config.PropertyGridConfiguration ?? new PropertyGridConfiguration();
        _columnCount = GetColumnCount();
        var rowCount = Math.Max(1, (_cells.Count + _columnCount - 1) / _columnCount);

        _containerGrid.ColumnDefinitions.Clear();
        _containerGrid.RowDefinitions.Clear();
        for (var column = 0; column < _columnCount; column++)
        {
            _containerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        }

        for (var row = 0; row < rowCount; row++)
        {
            _containerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        }

        for (var index = 0; index < _cells.Count; index++)
        {
            var column = index % _columnCount;
            var row = index / _columnCount;
            var cell = _cells[index];
            Grid.SetColumn(cell, column);
            Grid.SetRow(cell, row);
            cell.Margin = new Thickness(
                column == 0 ? _config.EdgeMarginLeft : layout.ColumnSpacing / 2,
                row == 0 ? 0 : layout.RowSpacing,
                column == _columnCount - 1 ? _config.EdgeMarginRight : layout.ColumnSpacing / 2,
                0);
        }
    }
}
