using System;
using System.IO;
using Microsoft.Extensions.Logging;
using Serilog;

namespace BrivaVik.Infrastructure.Config;

/// <summary>
/// Logging setup of the add-in: Serilog writing to a log file in the add-in's AppData folder.
/// </summary>
public static class LoggerConfigurator
{
    /// <summary>
    /// Adds a Serilog provider that writes every event from Debug up to
    /// %AppData%\&lt;Application.Name&gt;\Logs\log-&lt;date&gt;.txt, one file per day.
    /// </summary>
    public static void AddSerilogConfiguration(this ILoggingBuilder builder)
    {
        var logFilePath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            Application.Name, "Logs", "log-.txt");

        var logger = new LoggerConfiguration()
            .MinimumLevel.Debug()
            .WriteTo.File(logFilePath, rollingInterval: RollingInterval.Day)
            .CreateLogger();

        // The provider owns the logger, so stopping Host flushes and closes the file.
        builder.AddSerilog(logger, dispose: true);
    }
}
