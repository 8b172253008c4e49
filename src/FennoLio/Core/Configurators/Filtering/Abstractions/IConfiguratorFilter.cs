/*
 * Filters on one named property, holding its value as a settable string.
 */
namespace FennoLio.Core.Configurators.Filtering.Abstractions;

public interface IConfiguratorFilter
{
    string PropertyName { get; }

    string Value { get; set; }
}
