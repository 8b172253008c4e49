/*
 * Registers the plate configurator's services as singletons. One RepositoryPlates instance is
 * exposed under its own type, the repository interface and the base class, followed by grouping,
 * placement, cleaning, pick and overwrite services closed over PlateConfiguration and PlateItem,
 * and a configuration object from the factory. The collection is returned so calls can chain.
 */
using FennoLio.Core.Configurators.Repository;
using BrivaVik.Common.Entites.Plate;
using BrivaVik.Common.Factories;
using BrivaVik.Features.Plates;
using BrivaVik.Features.Placement;
using BrivaVik.Persistence;
using BrivaVik.Services;
using Microsoft.Extensions.DependencyInjection;

namespace BrivaVik.Infrastructure.ContainerExtensions
{

    public static class PlatesExtensions
    {
        public static IServiceCollection AddPlates(this IServiceCollection services)
        {
            services.AddSingleton<RepositoryPlates>();

            // Both forwarding factories resolve the concrete registration, so all three service
            // types share one repository instance instead of each building its own.
            services.AddSingleton<IConfiguratorRepository<PlateConfiguration>>(
            s => s.GetRequiredService<RepositoryPlates>());

            services.AddSingleton<RepositoryBase<PlateConfiguration, PlateItem>>(
            s => s.GetRequiredService<RepositoryPlates>());

            services.AddSingleton<PlatesGroupingService>();

            services.AddSingleton<PlatesPlacementService>();

            services.AddSingleton<PlacementCleaningService<PlateConfiguration>>();
            services.AddSingleton<PlacementService<PlateConfiguration, PlateItem>>();

            services.AddSingleton<PickService<PlateConfiguration, PlateItem>>();
            services.AddSingleton<OverwriteService<PlateConfiguration, PlateItem>>();

            // Create runs once, when AddPlates is called, and its result is registered as a
            // ready-made instance rather than as a factory.
            services.AddSingleton(ConfiguratorConfigurationFactory.Create<PlateConfiguration>());

            return services;
        }
    }

}
