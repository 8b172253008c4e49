/*
 * Registers a JSON service and a Utf8Json composite resolver, and also installs that resolver as
 * the process-wide Utf8Json default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FennoLio.Core.Json;
using Microsoft.Extensions.DependencyInjection;
using Utf8Json;
using Utf8Json.Resolvers;

namespace FennoLio.DI.Extensions
{
    public static class JsonExtensions
    {
        public static IServiceCollection AddJson(this IServiceCollection services)
        {
            return services.AddJson(null);
        }

        public static IServiceCollection AddJson(
            this IServiceCollection services,
            Action<IList<IJsonFormatter>, IList<IJsonFormatterResolver>> config)
        {
            services.ConfigureJson(config)
                .AddSingleton<IJsonService, JsonService>();

            return services;
        }

        public static IServiceCollection ConfigureJson(this IServiceCollection container,
                                                       Action<IList<IJsonFormatter>, IList<IJsonFormatterResolver>> config)
        {
            var formatters = new List<IJsonFormatter>();
            var resolvers = new List<IJsonFormatterResolver>();

            // A null config is skipped, which leaves only the standard resolver.
            config?.Invoke(formatters, resolvers);

            // The standard resolver is appended after the caller's resolvers, so theirs are tried
            // first and it acts as the fallback.
            resolvers.Add(StandardResolver.Default);

            var compositeResolver = CompositeResolver.Create(formatters.ToArray(), resolvers.ToArray());

            // This changes global Utf8Json state when services are registered, not when the
            // service is resolved, and each call replaces the previous default.
            CompositeResolver.RegisterAndSetAsDefault(compositeResolver);

            container.AddSingleton(compositeResolver);

            return container;
        }
    }
}
