using FennoLio.Configurator.Abstractions;
using FennoLio.Configurator.Models;
using FennoLio.Core.Configurators.Common.Abstractions;
using FennoLio.Core.Configurators.Factories;
using FennoLio.Core.Configurators.Repository;
using FennoLio.UI.Configurators;
using BrivaVik.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrivaVik.Common.Factories
{
    /// <summary>
    /// Configurator layout for one configuration type, built by ConfiguratorConfigurationFactory.
    /// Every key value shows the same selectors. The key values are the distinct, non-empty values
    /// of the key property in the catalogue, in catalogue order: the configurations are read
    /// through Host from the registered IConfiguratorRepository&lt;T&gt; on each call, as the
    /// factory runs before the repository exists.
    /// </summary>
    public class ContainerConfiguration<T> : IContainerConfiguration
        where T : class, IConfiguratorConfiguration, new()
    {
        private readonly string _keyPropertyName;
        private readonly IReadOnlyList<string> _propertyNames;
        /// <summary>
        /// One definition per key value, so the container finds the handlers it set on a
        /// definition's controls when the same key is loaded again.
        /// </summary>
        private readonly Dictionary<string, ConfiguratorBuildDefinition> _buildDefinitions = new();

        public ContainerConfiguration(string keyPropertyName, IReadOnlyList<string> propertyNames)
        {
            _keyPropertyName = keyPropertyName;
            _propertyNames = propertyNames;
        }

        public double ColumnWidthBreakpoint { get; set; }
        public int ConfiguratorDropDownWidth { get; set; }
        public bool EnableDynamicResize { get; set; }
        public double EdgeMarginLeft { get; set; }
        public double EdgeMarginRight { get; set; }
        public string ComboBoxPlaceholder { get; set; }
        public PropertyGridConfiguration PropertyGridConfiguration { get; set; }

        public string GetKeyPropertyName()
        {
            return _keyPropertyName;
        }

        /// <summary>
        /// Each key value with the configuration type it builds, which is always T.
        /// </summary>
        public Dictionary<string, Type> GetKeyProperties()
        {
            return GetKeyValues().ToDictionary(keyValue => keyValue, GetKeyPropertyType);
        }

        public Type GetKeyPropertyType(string keyValue)
        {
            return typeof(T);
        }

        public IList<ConfiguratorBuildDefinition> GetBuildDefinitions()
        {
            return GetKeyValues().Select(GetBuildDefinition).ToList();
        }

        /// <summary>
        /// A key value the catalogue lacks still gets its definition; the container then reports
        /// that no configuration matches.
        /// </summary>
        public ConfiguratorBuildDefinition GetBuildDefinition(string keyValue)
        {
            if (!_buildDefinitions.TryGetValue(keyValue, out var buildDefinition))
            {
                buildDefinition = new ConfiguratorBuildDefinition
                {
                    KeyValue = keyValue,
                    Properties = _propertyNames.Select(name => new ConfiguratorPropertyDefinition
                    {
                        Name = name,
                        Control = ConfiguratorControlFactory.CreateComboBoxControl(),
                        IsKeyProperty = name == _keyPropertyName
                    }).ToList()
                };
                _buildDefinitions.Add(keyValue, buildDefinition);
            }

            return buildDefinition;
        }

        private IEnumerable<string> GetKeyValues()
        {
            return Host.GetService<IConfiguratorRepository<T>>().Configurations
                .Select(configuration => configuration.GetPropertyValue(_keyPropertyName))
                .Where(value => !string.IsNullOrEmpty(value))
                .Distinct();
        }
    }
}
