/*
 * Registers user settings stored in application data: a configuration singleton, a store, and a
 * user service built on that store.
 */
using FennoLio.Core.Common.Abstractions;
using FennoLio.Core.Common.Models;
using FennoLio.Core.User;
using FennoLio.Core.Json;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace FennoLio.DI.Extensions
{
    public static class UserExtensions
    {
        public static IServiceCollection AddUserWithAppData<TUserSettings>(this IServiceCollection services,
            string applicationName, Country fallbackCountry, Action<UserStoreConfiguration> configure = null, 
            Func<System.Collections.Generic.IReadOnlyDictionary<string, object>, bool> validator = null)
            where TUserSettings : class, IUserSettings, new()
        {
            var configuration = new UserStoreConfiguration { ApplicationName = applicationName };
            // configure runs right away, after ApplicationName has been preset, so it can override
            // the name. The same configured instance is registered and is also captured by the
            // store factory.
            if (configure != null)
            {
                configure(configuration);
            }

            services.AddSingleton(configuration);
            // Both factories run the first time they are resolved. The store needs an
            // IJsonService, so resolving it throws InvalidOperationException if none is
            // registered, for example by AddJson.
            services.AddSingleton<IUserStore<TUserSettings>>(provider =>
            {
                var jsonService = provider.GetRequiredService<IJsonService>();
                return new AppDataUserStore<TUserSettings>(configuration, jsonService);
            });
            services.AddSingleton<IUserService<TUserSettings>, UserService<TUserSettings>>(provider =>
            {
                var settingsStorageService = provider.GetRequiredService<IUserStore<TUserSettings>>();
                // fallbackCountry and validator are passed through unchanged, including a null
                // validator.
                return new UserService<TUserSettings>(fallbackCountry, settingsStorageService, validator);
            });

            return services;
        }
    }
}
