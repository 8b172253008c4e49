/*
 * Supplies an application name and a help email address, both read-only.
 */
namespace FennoLio.Core.Common.Abstractions;

public interface IEmailServiceConfiguration
{
    string AppName { get; }
    string HelpEmail { get; }
}
