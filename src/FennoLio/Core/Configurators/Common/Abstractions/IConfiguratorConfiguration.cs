/*
 * Declares a configuration with a country and a Validate check. Properties are read by name as
 * strings and set by name with a generic value.
 */
namespace FennoLio.Core.Configurators.Common.Abstractions;

public interface IConfiguratorConfiguration
{
    string Country { get; set; }
    bool Validate();
    string GetPropertyValue(string propertyName);
    void SetPropertyValue<T>(string propertyName, T value);
}
