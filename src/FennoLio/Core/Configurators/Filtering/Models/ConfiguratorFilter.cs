using FennoLio.Core.Configurators.Filtering.Abstractions;

namespace FennoLio.Core.Configurators.Filtering.Models
{
    /// <summary>
    /// Represents a filter for a configurator.
    /// </summary>
    public class ConfiguratorFilter : IConfiguratorFilter
    {
        /// <summary>
        /// The parameter names match the properties, so a JSON deserializer fills the get-only
        /// PropertyName through this constructor.
        /// </summary>
        public ConfiguratorFilter(string propertyName, string value)
        {
            PropertyName = propertyName;
            Value = value;
        }

        /// <summary>
        /// The name of the property being filtered on.
        /// </summary>
        public string PropertyName { get; }

        /// <summary>
        /// The value to filter for on the specified property.
        /// </summary>
        public string Value { get; set; }
    }
}
