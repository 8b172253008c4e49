/*
 * Registers the WA configurator's singletons in the same shape as the plate setup: RepositoryWA is
 * registered once and forwarded to the repository interface and base class, then pick, overwrite,
 * cleaning and placement services are closed over WaConfiguration and BaseItem. Unlike the plate
 * registration, it adds no grouping service and no factory-made configuration.
 */
using FennoLio.Core.Configurators.Repository;
using BrivaVik.Common.Entites.WA;
using BrivaVik.Common.Entites.WA.Item;
using BrivaVik.Features.Placement;
using BrivaVik.Persistence;
using BrivaVik.Services;
using Microsoft.Extensions.DependencyInjection;

namespace BrivaVik.Infrastructure.ContainerExtensions;

using BrivaVik.Features.Plates;

public static class WaConfiguratorExtensions
{
    public static IServiceCollection AddWaConfigurator(this IServiceCollection services)
    {
        services.AddSingleton<RepositoryWA>();

        // Forwarding to the concrete registration keeps one shared repository behind all three
        // types.
        services.AddSingleton<IConfiguratorRepository<WaConfiguration>>(s => s.GetRequiredService<RepositoryWA>());
        services.AddSingleton<RepositoryBase<WaConfiguration, BaseItem>>(s => s.GetRequiredService<RepositoryWA>());

        services.AddSingleton<PickService<WaConfiguration, BaseItem>>();
        services.AddSingleton<OverwriteService<WaConfiguration, BaseItem>>();

        services.AddSingleton<PlacementCleaningService<WaConfiguration>>();

        services.AddSingleton<PlacementService<WaConfiguration, BaseItem>>();

        return services;
    }
}
