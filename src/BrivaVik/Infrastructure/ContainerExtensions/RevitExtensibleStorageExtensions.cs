/*
 * Registers Revit extensible storage for BrivaVikItemSchema with JSON storage, set up through the
 * library's builder. The schema identity is the GUID held by Application, with the schema type's
 * name, public read and write access and a fixed vendor id; Build closes the builder chain.
 */
using FennoLio.DI.Extensions;
using FennoLio.Services.RevitExtensibleStorage;
using BrivaVik.Common.Schemas;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace BrivaVik.Infrastructure.ContainerExtensions;

public static class RevitExtensibleStorageExtensions
{
    public static IServiceCollection AddExtensibleStorage(this IServiceCollection services)
    {
        string vendorId = "com.braroren";

        services.CreateExtensibleStorageBuilder()
            .ConfigureJsonStorage<BrivaVikItemSchema>(config =>
            {
                config.WriteAccessLevel = AccessLevel.Public;
                config.ReadAccessLevel = AccessLevel.Public;
                // new Guid throws FormatException if the string is not a valid GUID, so a bad
                // value fails during container setup.
                config.SchemaGuid = new Guid(Application.BrivaVikItemSchemaGuid);
                config.SchemaName = nameof(BrivaVikItemSchema);
                config.VendorId = vendorId;
            })
            .Build();

        return services;
    }
}
