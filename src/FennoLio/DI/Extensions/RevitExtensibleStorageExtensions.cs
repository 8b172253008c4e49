/*
 * Extension that starts a new builder over the given service collection. Each call returns a
 * separate builder that shares that collection.
 */
using Microsoft.Extensions.DependencyInjection;
// ReSharper disable UnusedMember.Global

namespace FennoLio.DI.Extensions
{
    public static class RevitExtensibleStorageExtensions
    {
        public static RevitExtensibleStorageBuilder CreateExtensibleStorageBuilder(this IServiceCollection services)
        {
            return new RevitExtensibleStorageBuilder(services);
        }
    }
}
