using System;
using System.Collections.Generic;
using FennoLio.Abstractions;
using FennoLio.Core.Json;
using FennoLio.Services.RevitExtensibleStorage;
using Microsoft.Extensions.DependencyInjection;

namespace FennoLio.DI.Extensions
{
    /// <summary>
    /// Collects JSON storages and registers them on Build. Each storage is a singleton
    /// IRevitJsonStorage&lt;T&gt; that needs IJsonService.
    /// </summary>
    public class RevitExtensibleStorageBuilder(IServiceCollection services)
    {
        private readonly IServiceCollection _services = services;
        private readonly List<Action<IServiceCollection>> _registrations = [];

        /// <summary>
        /// configure runs at once, on a fresh options object for this T.
        /// </summary>
        public RevitExtensibleStorageBuilder ConfigureJsonStorage<T>(Action<RevitJsonStorageOptions> configure)
            where T : class, new()
        {
            if (configure is null)
            {
                throw new ArgumentNullException(nameof(configure));
            }

            var options = new RevitJsonStorageOptions();
            configure(options);

            _registrations.Add(services => services.AddSingleton<IRevitJsonStorage<T>>(provider =>
                new RevitJsonStorage<T>(options, provider.GetRequiredService<IJsonService>())));

            return this;
        }

        public IServiceCollection Build()
        {
            foreach (var register in _registrations)
            {
                register(_services);
            }

            return _services;
        }
    }
}
