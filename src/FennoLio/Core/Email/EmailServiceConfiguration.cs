/*
 * Immutable holder for the application name and help address given to the constructor, stored as
 * passed without null checks.
 */
using FennoLio.Core.Common.Abstractions;

namespace FennoLio.Core.Email
{
    public class EmailServiceConfiguration : IEmailServiceConfiguration
    {
        public EmailServiceConfiguration(string appName, string helpEmail)
        {
            AppName = appName;
            HelpEmail = helpEmail;
        }

        public string AppName { get; }
        public string HelpEmail { get; }
    }
}
