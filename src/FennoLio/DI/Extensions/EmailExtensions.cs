/*
 * Registers a singleton email configuration built from the captured title and help address, plus a
 * singleton email service that the container constructs. It returns nothing, so it cannot be
 * chained.
 */
using FennoLio.Core.Common.Abstractions;
using FennoLio.Core.Email;
using Microsoft.Extensions.DependencyInjection;

namespace FennoLio.DI.Extensions
{
    public static class EmailExtensions
    {
        public static void AddEmail(this IServiceCollection services, string appTitle, string helpEmail)
        {
            services.AddSingleton<IEmailServiceConfiguration>(serviceProvider => new EmailServiceConfiguration(appTitle, helpEmail));
            services.AddSingleton<IEmailService, EmailService>();

        }
    }
}
