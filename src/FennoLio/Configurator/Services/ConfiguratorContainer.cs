/*
 * Drives a configurator panel. It keeps a filtering service over a set of configurations and lays
 * out WPF controls in a grid through ContainerBuilder, using the build definition chosen by a key
 * property value. It then narrows the configurations as the user closes combo box drop-downs or
 * calls ApplyFilter or AddFilter, and the reset commands remove filters again. BuildContainer must
 * run first, because it creates the filtering service that nearly every other member reads.
 * LoadDefinition then clears the filters, adds back only the key-property filter and rebuilds the
 * grid. Changes are reported outward through the selection, filters-changed and reset callbacks
 * that the owner assigns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using FennoLio.Configurator.Abstractions;
using FennoLio.Configurator.Controls;
using FennoLio.Configurator.Models;
using FennoLio.Core.Configurators;
using FennoLio.Core.Configurators.Common.Abstractions;
using FennoLio.Core.Configurators.Common.Enums;
using FennoLio.Core.Configurators.Factories;
using FennoLio.Core.Configurators.Filtering.Abstractions;
using FennoLio.Core.Configurators.Filtering.Models;
using FennoLio.Core.Configurators.Filtering.Services;
using FennoLio.Core.Extensions;
using FennoLio.UI.Configurators;
using FennoLio.UI.Controls;
using FennoLio.UI.Utils;
using SelectionChangedEventArgs = FennoLio.Configurator.Controls.SelectionChangedEventArgs;

namespace FennoLio.Configurator.Services
{
    internal class ConfiguratorContainer<TConfiguration> where TConfiguration : class, IConfiguratorConfiguration, new()
    {
        private readonly IContainerConfiguration _config;
        private readonly Grid _containerGrid;
        private ContainerBuilder _builder;
        /// <summary>
        /// Assigned in BuildContainer, not in the constructor, so members that read it must not be
        /// called before BuildContainer has run.
        /// </summary>
        private IConfiguratorFilteringService<TConfiguration> _filteringService;
        /// <summary>
        /// The key property values given to BuildContainer, passed to the builder on every build
        /// and combo box refresh.
        /// </summary>
        private IEnumerable<string> _keyPropertyValues = Array.Empty<string>();
        /// <summary>
        /// Set at the end of LoadDefinition. While it is null, GetCurrentSelection returns an empty
        /// list, the drop-down handlers return at once, and ApplyComboBoxFilter and
        /// ComboBoxGetPropertyName throw.
        /// </summary>
        private ConfiguratorBuildDefinition? _currentBuildDefinition = null;
        private readonly ICommand _resetFiltersCommand;
        private readonly ICommand _resetFilterCommand;
        internal ContainerBuilder Builder => _builder;
        internal Action<SelectionChangedEventArgs> ConfiguratorSelectionChangedCallback { get; set; }
        internal Action<FiltersChangedEventArgs> FiltersChangedCallback { get; set; }
        internal Action<ResetFilterEventArgs> ResetFilterClickedCallback { get; set; }

        /// <summary>
        /// Replaced with a new collection by BuildContainer and LoadDefinition, so anyone holding
        /// the old instance does not see the later contents.
        /// </summary>
        public ObservableCollection<IConfiguratorControlData> ControlsData { get; private set; } = [];

        /// <summary>
        /// Stores the container configuration and grid and creates the builder over them; the
        /// filtering service and control data come later from BuildContainer.
        /// </summary>
        internal ConfiguratorContainer(
            IContainerConfiguration config,
            IEnumerable<TConfiguration> configurations,
            Grid containerGrid
        )
        {
            _config = config;
            _containerGrid = containerGrid;
            _builder = new ContainerBuilder(_containerGrid, _config);
        }

        /// <summary>
        /// Reads the named property by reflection from each configuration's runtime type and yields
        /// its string form once per distinct value, in first-seen order. A missing property, a null
        /// value or an empty string is skipped; for example, values A, B, A, null yield A then B.
        /// Nothing is read until the result is enumerated, and each enumeration starts with a fresh
        /// set.
        /// </summary>
        private static IEnumerable<string> GetKeyPropertyValues(
            IEnumerable<TConfiguration> configurations,
            string keyPropertyName
        )
        {
            var yieldedKeys = new HashSet<string>();
            foreach (var configuration in configurations)
            {
                var propertyValue =
                    configuration.GetType().GetProperty(keyPropertyName)?.GetValue(configuration)?.ToString()
                    ?? string.Empty;
                if (!string.IsNullOrEmpty(propertyValue) && !yieldedKeys.Contains(propertyValue))
                {
                    yieldedKeys.Add(propertyValue);
                    yield return propertyValue;
                }
            }
        }

        internal IReadOnlyList<TConfiguration> GetAllConfigurations()
        {
            return _filteringService.All;
        }

        internal IList<TConfiguration> GetFilteredConfigurations()
        {
            return _filteringService.Filtered;
        }

        internal IReadOnlyList<IConfiguratorFilter> GetAppliedFilters()
        {
            return _filteringService.GetFilters();
        }

        /// <summary>
        /// Applies the visible combo box selections, plus any Country filter, to the full list
        /// rather than to Filtered, so a filter held in the service that has no matching combo box
        /// and is not Country is left out.
        /// </summary>
        internal IEnumerable<TConfiguration> GetConfigurationsFromVisibleSelections()
        {
            return _filteringService.FilterConfigurations(_filteringService.All, GetCurrentSelection());
        }

        /// <summary>
        /// Gets the current selection of property names and values as filters.
        /// </summary>
        /// <returns>A list of filters.</returns>
        public IList<IConfiguratorFilter> GetCurrentSelection()
        {
            if (_currentBuildDefinition is null)
            {
                return new List<IConfiguratorFilter>();
            }

            // Only combo box properties count; check boxes and number boxes never add to the
            // selection.
            var comboBoxProperties = _currentBuildDefinition.Properties
                .Where(p => p.Control.Type == ControlType.ComboBox)
                .ToList();
            var comboBoxes = _builder.GetControls().OfType<ComboBox>();
            IList<ConfiguratorFilter> currentConfiguration = new List<ConfiguratorFilter>();
            foreach (var definition in comboBoxProperties)
            {
                // Matches by case-insensitive substring of the control name, so the first combo
                // box whose name contains the property name is taken; for example, property Size
                // matches a control named SizeComboBox.
                var comboBox = comboBoxes.FirstOrDefault(c => c.Name.ToLower().Contains(definition.Name.ToLower()));
                if (comboBox == null)
                {
                    throw new InvalidOperationException($"ComboBox for property {definition.Name} not found.");
                }

                // A box with no selected value adds no filter.
                var propertyValue = comboBox.SelectedValue?.ToString();

                if (!string.IsNullOrEmpty(propertyValue))
                {
                    currentConfiguration.Add(new ConfiguratorFilter(definition.Name, propertyValue));
                }
            }

            // A Country filter held by the filtering service is appended even though no combo box
            // here shows it, so filtering with this list keeps that restriction.
            var countryProperty = _filteringService.GetFilters().FirstOrDefault(f =>
                f.PropertyName.Equals("Country", StringComparison.OrdinalIgnoreCase)
            );
            if (countryProperty != null)
            {
                var currentConfigurationWithCountry = currentConfiguration.ToList<IConfiguratorFilter>();
                currentConfigurationWithCountry.Add(countryProperty);
                return currentConfigurationWithCountry;
            }
            else
            {
                return currentConfiguration.ToList<IConfiguratorFilter>();
            }
        }

        /// <summary>
        /// Accepts only a configuration found in the current filtered list by Contains. It then has
        /// the builder refill the combo boxes and select that configuration's values, leaving the
        /// service's filters unchanged.
        /// </summary>
        public void SetCurrentConfiguration(TConfiguration configuration)
        {
            if (!_filteringService.Filtered.Contains(configuration))
            {
                throw new InvalidOperationException(
                    "The provided configuration does not exist in the current configurations."
                );
            }

            _builder.SetComoboBoxesItemsSourceAndSelection(
                _filteringService.Filtered,
                ControlsData,
                _keyPropertyValues,
                configuration
            );
        }

        /// <summary>
        /// Wires each non-key property's control to the reset command and ComboBox_DropDownClosed.
        /// The first key-flagged property is wired to KeyProperty_DropDownClosed instead, and First
        /// throws if no property is flagged as key.
        /// </summary>
        private void SetComboboxesEvents(IEnumerable<ConfiguratorPropertyDefinition> properties)
        {
            properties
                .Where(p => !p.IsKeyProperty)
                .ToList()
                .ForEach(p =>
                    ConfiguratorControlFactory
                        .AddComboboBoxResetCommand(p.Control, ResetFilterCommand)
                        .AddComboDropDownClosedEventHandler(ComboBox_DropDownClosed)
                );
            ConfiguratorControlFactory
                .AddComboboBoxResetCommand(properties.First(p => p.IsKeyProperty).Control, ResetFilterCommand)
                .AddComboDropDownClosedEventHandler(KeyProperty_DropDownClosed);
        }

        private string ComboBoxGetPropertyName(ComboBox comboBox)
        {
            comboBox.ThrowIfNull();
            if (_currentBuildDefinition is null)
            {
                throw new InvalidOperationException("Current build definition is not set.");
            }

            // Removes the text ComboBox from the control name and matches what is left to a
            // property name ignoring case. For example, SIZEComboBox gives SIZE and matches a
            // property Size, and the definition's own casing, Size, is returned.
            var propertyName = comboBox.Name.Replace("ComboBox", string.Empty);
            var property = _currentBuildDefinition.Properties.FirstOrDefault(p =>
                p.Name.Equals(propertyName, StringComparison.OrdinalIgnoreCase)
            );
            return property.Name;
        }

        /// <summary>
        /// Pairs each build definition's key value with its control data, keeping the order of the
        /// input list.
        /// </summary>
        private IList<(string Key, IEnumerable<IConfiguratorControlData> Data)> InitializeControlsData(
            IList<ConfiguratorBuildDefinition> configuratorBuildDefinitions
        )
        {
            List<(string Key, IEnumerable<IConfiguratorControlData> Data)> controlsData = [];

            foreach (var buildDefinition in configuratorBuildDefinitions)
            {
                (string Key, IEnumerable<IConfiguratorControlData> Data) data = (
                    buildDefinition.KeyValue,
                    new List<IConfiguratorControlData>()
                );

                // Replaces the empty list placed in the tuple with the lazy sequence, so the
                // control data objects are created again each time this pair's Data is enumerated.
                data.Item2 = GetControlDatasFromProperties(buildDefinition);

                controlsData.Add(data);
            }

            return controlsData;
        }

        /// <summary>
        /// Maps each property to the control data for its control type, and only combo box data
        /// gets the reset command. Being an iterator, an unsupported control type throws
        /// ArgumentOutOfRangeException when that property is reached during enumeration, not when
        /// the method is called.
        /// </summary>
        private IEnumerable<IConfiguratorControlData> GetControlDatasFromProperties(
            ConfiguratorBuildDefinition buildDefinition
        )
        {
            foreach (var property in buildDefinition.Properties)
            {
                var data =
                    property.Control.Type switch
                    {
                        ControlType.ComboBox
                            => new ConfiguratorComboBoxData(property, ResetFilterCommand) as IConfiguratorControlData,
                        ControlType.CheckBox => new ConfiguratorCheckBoxData(property) as IConfiguratorControlData,
                        ControlType.NumberBox => new ConfiguratorNumberBoxData(property) as IConfiguratorControlData,
                        _
                            => throw new ArgumentOutOfRangeException(
                                $"Control type {property.Control.Type} is not supported."
                            )
                    } ?? throw new InvalidOperationException("Data cannot be null.");
                yield return data;
            }
        }

        /// <summary>
        /// Replaces the filtering service with one over the given configurations and checks the
        /// requested key value against the key list. With no value given it picks the first key
        /// value, and an empty key list throws; it then loads that key's definition.
        /// </summary>
        internal void BuildContainer(
            IEnumerable<TConfiguration> configurations,
            IEnumerable<string> keyPropertyValues,
            string? selectedkeyPropertyValue = null
        )
        {
            _filteringService = new ConfiguratorFilteringService<TConfiguration>(configurations);
            _keyPropertyValues = keyPropertyValues;

            if (selectedkeyPropertyValue != null)
            {
                if (!_keyPropertyValues.Contains(selectedkeyPropertyValue))
                {
                    throw new ArgumentException(
                        $"Provided key property value '{selectedkeyPropertyValue}' does not exist in the configurations."
                    );
                }
            }
            else
            {
                selectedkeyPropertyValue =
                    _keyPropertyValues.FirstOrDefault() ?? throw new InvalidOperationException("No key property values found.");
            }

            // Filled here and then replaced again inside LoadDefinition with fresh objects for the
            // same definition.
            ControlsData = new ObservableCollection<IConfiguratorControlData>(
                GetControlDatasFromProperties(_config.GetBuildDefinition(selectedkeyPropertyValue))
            );

            LoadDefinition(selectedkeyPropertyValue);
            // LoadDefinition has already raised this callback, so listeners receive it twice
            // during a build.
            InvokeFiltersChangedCallback();
        }

        /// <summary>
        /// Switches to another key value on the existing filtering service, which drops every
        /// filter except the new key filter.
        /// </summary>
        internal void LoadDefinition(string keyPropertyValue)
        {
            LoadDefinition(_filteringService, _config.GetBuildDefinition(keyPropertyValue), keyPropertyValue);
        }

        private void LoadDefinition<T>(
            IConfiguratorFilteringService<T> filteringService,
            ConfiguratorBuildDefinition buildDefinition,
            string keyPropertyValue
        ) where T : class, IConfiguratorConfiguration, new()
        {
            // Clearing first leaves the key filter as the only one, which is why CanResetFilters
            // asks for more than one filter.
            filteringService.Clear();
            filteringService.AddFilter(_config.GetKeyPropertyName(), keyPropertyValue);
            ControlsData = new ObservableCollection<IConfiguratorControlData>(
                GetControlDatasFromProperties(buildDefinition)
            );

            // When configurations match, the events are wired and the controls are built for the
            // filtered set. Otherwise the message path builds from the full list and passes only
            // the key property's name where the key value list normally goes.
            if (filteringService.Filtered.Any())
            {
                SetComboboxesEvents(buildDefinition.Properties);
                _builder.BuildContainer(filteringService.Filtered, buildDefinition, ControlsData, _keyPropertyValues);
            }
            else
            {
                var keyProperty =
                    buildDefinition.Properties.First(p => p.IsKeyProperty)
                    ?? throw new InvalidOperationException("Key property not found.");
                ShowInvalidRepositoryDataMessage(_filteringService.All.ToList(), buildDefinition, keyProperty);
            }

            // Set in both branches, so later reset and selection calls work against this
            // definition even when nothing matched it.
            _currentBuildDefinition = buildDefinition;
            InvokeFiltersChangedCallback();
        }

        /// <summary>
        /// Adds a filter and refreshes the combo box items without the property checks of
        /// ApplyComboBoxFilter, without showing a reset button and without raising the selection
        /// callback.
        /// </summary>
        internal void AddFilter(IConfiguratorFilter filter)
        {
            _filteringService.AddFilter(filter.PropertyName, filter.Value);
            _builder.SetComoboBoxesItemsSourceAndSelection(
                _filteringService.Filtered,
                ControlsData,
                _keyPropertyValues
            );
            InvokeFiltersChangedCallback();
        }

        private void InvokeFiltersChangedCallback()
        {
            // Sends the service's current filters and filtered list; every load, filter change and
            // reset path ends here.
            FiltersChangedCallback?.Invoke(
                new FiltersChangedEventArgs(_filteringService.GetFilters(), _filteringService.Filtered)
            );
        }

        /// <summary>
        /// Builds the grid first, then lays a wrapped red text block over it in the top-left cell.
        /// The block spans every column and every row, so it covers the controls the builder just
        /// placed.
        /// </summary>
        private void ShowInvalidRepositoryDataMessage(
            IList<TConfiguration> configurations,
            ConfiguratorBuildDefinition buildDefinition,
            ConfiguratorPropertyDefinition keyProperty
        )
        {
            // The message names the key value just chosen, not the one loaded before.
            _builder.BuildContainer(configurations, buildDefinition, ControlsData, [keyProperty.Name]);

            var textBlock = new TextBlock
            {
                Text =
                    $"No configurations found for: {buildDefinition.KeyValue} and current country.",
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                FontWeight = FontWeights.Bold,
                FontSize = 24,
                Margin = new Thickness(12),
                Foreground = Brushes.Red,
                TextAlignment = TextAlignment.Center,
                TextWrapping = TextWrapping.Wrap
            };

            Grid.SetRow(textBlock, 0);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, _containerGrid.ColumnDefinitions.Count);
            // The row span is at least 1: a grid with no row definitions gives Math.Max(1, 0) = 1.
            Grid.SetRowSpan(textBlock, Math.Max(1, _containerGrid.RowDefinitions.Count));
            _containerGrid.Children.Add(textBlock);
        }

        /// <summary>
        /// Handles drop-down closing for non-key combo boxes by turning the selected item into a
        /// filter through ApplyFilter.
        /// </summary>
        private void ComboBox_DropDownClosed(object? sender, EventArgs e)
        {
            if (sender is not ComboBox comboBox || _currentBuildDefinition is null)
            {
                return;
            }

            // Throws if the name maps to no property, because a filter cannot be built without
            // one.
            var propertyName = ComboBoxGetPropertyName(comboBox);
            if (string.IsNullOrWhiteSpace(propertyName))
            {
                throw new InvalidOperationException("Property not found");
            }

            // Closing a drop-down with nothing selected is ignored.
            var propertyValue = comboBox.SelectedItem?.ToString() ?? string.Empty;
            if (string.IsNullOrWhiteSpace(propertyValue))
            {
                return;
            }

            ApplyFilter(new ConfiguratorFilter(propertyName, propertyValue));
        }

        /// <summary>
        /// Narrows the configurations through ApplyComboBoxFilter and shows that combo box's reset
        /// button if its data supports one. It then reports the selection as a non-key change, with
        /// the narrowed list and the service's filters, before the filters-changed callback.
        /// </summary>
        internal void ApplyFilter(IConfiguratorFilter filter)
        {
            var filteredConfigurations = ApplyComboBoxFilter(filter.PropertyName, filter.Value);
            var comboBoxData =
                _builder.GetControlData(filter.PropertyName, ControlType.ComboBox) as IConfiguratorComboBoxData;
            if (comboBoxData != null)
            {
                comboBoxData.ResetButtonVisibility = true;
            }
            InvokeConfiguratorSelectionChanged(filter.PropertyName, filter.Value, filteredConfigurations, _filteringService.GetFilters(), false);
            InvokeFiltersChangedCallback();
        }

        /// <summary>
        /// A key property change adds no filter and loads no definition here. It only reports the
        /// selection with an empty configuration list and isKeyProperty set to true.
        /// </summary>
        private void KeyProperty_DropDownClosed(object? sender, EventArgs e)
        {
            if (sender is not ComboBox comboBox || _currentBuildDefinition is null)
            {
                return;
            }

            var propertyName = ComboBoxGetPropertyName(comboBox);
            if (string.IsNullOrWhiteSpace(propertyName))
            {
                throw new InvalidOperationException("Property not found");
            }

            var propertyValue = comboBox.SelectedItem?.ToString() ?? string.Empty;
            if (string.IsNullOrWhiteSpace(propertyValue))
            {
                return;
            }

            InvokeConfiguratorSelectionChanged(comboBox, propertyName, [], _filteringService.GetFilters(), true);
        }

        private void InvokeConfiguratorSelectionChanged(
            ComboBox comboBox,
            string propertyName,
            IEnumerable<TConfiguration> filteredConfigurations,
            IEnumerable<IConfiguratorFilter> appliedFilters,
            bool isKeyProperty
        )
        {
            // Reads the selected item again, so the reported value is the same one the caller
            // checked.
            var propertyValue = comboBox.SelectedItem?.ToString() ?? string.Empty;
            InvokeConfiguratorSelectionChanged(propertyName, propertyValue, filteredConfigurations, appliedFilters, isKeyProperty);
        }

        private void InvokeConfiguratorSelectionChanged(
            string propertyName,
            string propertyValue,
            IEnumerable<TConfiguration> filteredConfigurations,
            IEnumerable<IConfiguratorFilter> appliedFilters,
            bool isKeyProperty
        )
        {
            ConfiguratorSelectionChangedCallback?.Invoke(
                new SelectionChangedEventArgs(
                    filteredConfigurations,
                    appliedFilters,
                    propertyName,
                    propertyValue,
                    isKeyProperty
                )
            );
        }

        /// <summary>
        /// Checks run in order: a current definition, a non-empty filtered list, then the
        /// property's presence in the definition by exact, case-sensitive name.
        /// </summary>
        private IEnumerable<TConfiguration> ApplyComboBoxFilter(string propertyName, string propertyValue)
        {
            if (_currentBuildDefinition is null)
            {
                throw new InvalidOperationException("Current build definition is null.");
            }

            if (!_filteringService.Filtered.Any())
            {
                throw new InvalidOperationException("No filtered configurations found.");
            }

            if (!_currentBuildDefinition.Properties.Any(p => p.Name == propertyName))
            {
                throw new InvalidOperationException($"Property {propertyName} not found");
            }

            // The filter is added before the result is checked, so if the new result is empty the
            // exception leaves the filter in the service.
            _filteringService.AddFilter(propertyName, propertyValue);

            if (!_filteringService.Filtered.Any())
            {
                throw new InvalidOperationException("No filtered configurations found.");
            }

            // A new list is built, so the builder and the caller see the same snapshot of the
            // filtered configurations.
            var configurations = _filteringService.Filtered.OfType<TConfiguration>().ToList();
            _builder.SetComoboBoxesItemsSourceAndSelection(
                configurations,
                ControlsData,
                _keyPropertyValues
            );
            return configurations;
        }

        /// <summary>
        /// Falls back to a new RelayCommand bound to CanResetFilters and ResetFilters when the
        /// field holds none, creating a new command on each read.
        /// </summary>
        internal ICommand ResetFiltersCommand =>
            _resetFiltersCommand
                ?? new RelayCommand(p => CanResetFilters(), p => ResetFilters());

        /// <summary>
        /// The per-control reset command; it receives the control that raised it as its parameter.
        /// </summary>
        private ICommand ResetFilterCommand => _resetFilterCommand ?? new RelayCommand(CanResetFilter, ResetFilter);

        /// <summary>
        /// Only a reset button or a drop-down whose DataContext is control data leads to a reset;
        /// any other parameter is ignored.
        /// </summary>
        private void ResetFilter(object control)
        {
            var dataContext = control switch
            {
                ResetButtonControl resetButton => resetButton.DataContext,
                ConfiguratorDropDown dropDown => dropDown.DataContext,
                _ => null
            };

            if (dataContext is not IConfiguratorControlData data)
            {
                return;
            }

            ResetFilter(_filteringService, data.PropertyDefinition.Name);
            InvokeFiltersChangedCallback();
        }

        private bool CanResetFilter(object control)
        {
            // Needs the general reset condition and a control of one of the two types that
            // ResetFilter knows how to read.
            return CanResetFilters()
                && (control is ResetButtonControl or ConfiguratorDropDown);
        }

        private bool CanResetFilters()
        {
            // More than one filter means at least one filter beyond the key filter. For example,
            // the key filter plus Size gives 2 and enables reset, while the key filter alone gives
            // 1 and disables it.
            return _filteringService.Filtered.Any() && _filteringService.GetFilters().Count > 1;
        }

        internal void ResetFilters()
        {
            ResetFilters(_filteringService);
            InvokeFiltersChangedCallback();
        }

        /// <summary>
        /// For the key property nothing is removed; the reset callback is raised with true and
        /// false is returned. Any other filter is removed with cascade, the combo boxes are
        /// refilled and re-enabled, and the callback gets false.
        /// </summary>
        private bool ResetFilter(
            IConfiguratorFilteringService<TConfiguration> filteringService,
            string propertyName
        )
        {
            // Looks up combo box data only, so resetting a property that has no combo box throws.
            IConfiguratorControlData? data = _builder.GetControlData(propertyName, ControlType.ComboBox);
            if (data is null)
            {
                throw new InvalidOperationException($"Control data for {propertyName} not found");
            }

            if (data.PropertyDefinition.IsKeyProperty)
            {
                ResetFilterClickedCallback?.Invoke(new ResetFilterEventArgs(propertyName, data, true));
                return false;
            }

            filteringService.RemoveFilter(propertyName, withCascade: true);

            _builder.SetComoboBoxesItemsSourceAndSelection(
                _filteringService.Filtered,
                ControlsData,
                _keyPropertyValues
            );
            _builder.ComboBoxesUpdateIsEnabled(ControlsData);
            ResetFilterClickedCallback?.Invoke(new ResetFilterEventArgs(propertyName, data, false));

            // Hides the reset button once its filter is gone, matching ApplyFilter, which shows
            // it.
            var comboBoxData = data as IConfiguratorComboBoxData;
            if (comboBoxData != null)
            {
                comboBoxData.ResetButtonVisibility = false;
            }
            return true;
        }

        /// <summary>
        /// Restores the key filter of the current definition only, or leaves no filters when no
        /// definition is loaded. It then hides every reset button and refills and re-enables the
        /// combo boxes from the result.
        /// </summary>
        private void ResetFilters<T>(IConfiguratorFilteringService<T> filteringService)
            where T : class, IConfiguratorConfiguration, new()
        {
            filteringService.Clear();
            if (_currentBuildDefinition != null)
            {
                filteringService.AddFilter(_config.GetKeyPropertyName(), _currentBuildDefinition.KeyValue);
            }

            foreach (var comboBoxData in ControlsData.OfType<IConfiguratorComboBoxData>())
            {
                comboBoxData.ResetButtonVisibility = false;
            }

            _builder.SetComoboBoxesItemsSourceAndSelection(
                filteringService.Filtered.OfType<TConfiguration>().ToList(),
                ControlsData,
                _keyPropertyValues
            );
            _builder.ComboBoxesUpdateIsEnabled(ControlsData);
        }
    }
}
