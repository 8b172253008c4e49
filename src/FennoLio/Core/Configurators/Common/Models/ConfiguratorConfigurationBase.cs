using FennoLio.Core.Configurators.Common.Abstractions;
using System;

namespace FennoLio.Core.Configurators.Common.Models
{
    public class ConfiguratorConfigurationBase : IConfiguratorConfiguration
    {
        /// <summary>
        /// Read as a country code by Countries filtering, which drops values that match no known
        /// code.
        /// </summary>
        public string Country { get; set; } = string.Empty;

        /// <summary>
        /// The base checks only that Country is a known country code. Derived configurations may
        /// add their own checks.
        /// </summary>
        public virtual bool Validate()
        {
            return FennoLio.Core.Common.Countries.IsCountryCode(Country);
        }

        /// <summary>
        /// Gets the value of a property using reflection.
        /// </summary>
        /// <param name="propertyName">The name of the property to get.</param>
        /// <returns>The value of the property.</returns>
        public string GetPropertyValue(string propertyName)
        {
            // Lookup runs on the runtime type, so properties declared in derived classes are
            // found. The name match is case-sensitive.
            var property = GetType().GetProperty(propertyName) ?? throw new ArgumentException($"Property '{propertyName}' not found");

            var value = property.GetValue(this);

            // A null property value gives null, not an empty string.
            return value?.ToString();
        }

        /// <summary>
        /// Sets the value of a property using reflection.
        /// </summary>
        /// <typeparam name="T">The type of the value to set.</typeparam>
        /// <param name="propertyName">The name of the property to set.</param>
        /// <param name="value">The value to set the property to.</param>
        public void SetPropertyValue<T>(string propertyName, T value)
        {
            var property = GetType().GetProperty(propertyName) ?? throw new ArgumentException($"Property '{propertyName}' not found");

            // The types must match exactly. For example, passing a string as object for Country
            // throws, because T is then object.
            if (property.PropertyType == typeof(T))
            {
                property.SetValue(this, value);
            }
            else
            {
                throw new ArgumentException($"Property '{propertyName}' is not of type {typeof(T)}");
            }
        }
    }
}
