/*
 * Exposes the catalogue path for a configuration type T. T must be a class with a parameterless
 * constructor.
 */
namespace FennoLio.Core.Configurators.Common.Abstractions;

public interface ITypeCatalogueRepository<T> where T : class, IConfiguratorConfiguration, new() 
{
    string CataloguePath { get; }
}
