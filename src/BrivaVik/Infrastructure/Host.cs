/*
 * Holds the add-in's dependency-injection host in a static field. Start builds it rooted at the
 * add-in's folder with logging, two database contexts whose files sit under Resources, the feature
 * registrations, the views and the update services; GetService resolves from it and Stop shuts it
 * down. Start must run first, since the other two dereference the field with the null-forgiving
 * operator and would throw NullReferenceException. GetSemVerCore is independent and reduces a
 * version string to major.minor.patch.
 */
using FennoLio.Core.Common;
using FennoLio.Core.Common.Abstractions;
using FennoLio.DI.Extensions;
using FennoLio.Updates;
using FennoLio.Views;
using BrivaVik.Common.Abstractions;
using BrivaVik.Common.Entites.Plate;
using BrivaVik.Common.Entites.WA;
using BrivaVik.Common.Models;
using BrivaVik.Features.Plates;
using BrivaVik.Features.Reporting;
using BrivaVik.Features.WaFunctions;
using BrivaVik.Infrastructure.Config;
using BrivaVik.Infrastructure.ContainerExtensions;
using BrivaVik.Persistence;
using BrivaVik.Services;
using BrivaVik.Views;
using BrivaVik.Views.Overwrite;
using BrivaVik.Views.TabItems;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Nice3point.Revit.Toolkit.External.Handlers;
using static Nice3point.Revit.Toolkit.Context;
using Semver;
using System;
using System.IO;
using System.Reflection;

namespace BrivaVik.Infrastructure;

public static class Host
{
    private static IHost? s_host;

    /// <summary>
    ///     Start Dependency Injection container
    /// </summary>
    public static void Start()
    {
        string addinPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)!;
        // DisableDefaults skips the builder's default configuration sources and logging setup;
        // ClearProviders below then leaves the Serilog configuration as the only logging provider.
        var settings = new HostApplicationBuilderSettings
        {
            ContentRootPath = addinPath,
            DisableDefaults = true
        };
        var builder = new HostApplicationBuilder(settings);
        builder.Logging.ClearProviders();
        builder.Logging.AddSerilogConfiguration();
        // The path is quoted inside the connection string so a folder with spaces still parses;
        // each context is created now, at registration, not on first resolve.
        builder.Services.AddSingleton<IContext<WaConfiguration>>(new Context<WaConfiguration>($"Data Source=\"{addinPath}/Resources/hg_wa.db\""));
        builder.Services.AddSingleton<IContext<PlateConfiguration>>(new Context<PlateConfiguration>($"Data Source=\"{addinPath}/Resources/hg_plates.db\""));
        builder.Services.AddJson();
        builder.Services.AddUserWithAppData<UserPreferences>(Application.Name, Countries.GetByCode("DE"), null, null);
        builder.Services.AddEmail(Application.Title, Application.HelpEmail);
        builder.Services.AddPlates();
        builder.Services.AddWaConfigurator();
        builder.Services.AddExtensibleStorage();
        builder.Services.AddSingleton<FilteringService>();
        builder.Services.AddSingleton<IConfigurationLoadingService, ConfigurationLoadingService>();
        builder.Services.AddSingleton<IValidationService, ValidationService>();
        builder.Services.AddSingleton<IOperationReporter, OperationReporter>();
        builder.Services.AddSingleton<WiringAccessoryGroupValidator>();

        // A factory registered as transient reads MainWindowHandle at every resolution, so each
        // instance gets the handle that is current at that moment.
        builder.Services.AddTransient<ITaskMessageService>(_ => new TaskMessageService
            (UiApplication.MainWindowHandle));

        builder.Services.AddTransient<IErrorView, ErrorView>();
        builder.Services.AddTransient<SettingsView>();

        // Created with the pane's tabs while OnStartup runs, where Revit allows external events; the
        // pane and the overwrite picker reach Revit through it.
        builder.Services.AddSingleton<ActionEventHandler>();
        builder.Services.AddSingleton<BrivaVikDockablePanel>();
        builder.Services.AddSingleton<WaConfiguratorItem>();
        builder.Services.AddSingleton<PlatesConfiguratorItem>();


        builder.Services.AddTransient<OverwriteView>();

        builder.Services.AddSingleton<IUpdateConfig, WaUpdateConfig>();
        builder.Services.AddTransient<IUpdateService, UpdateService<UserPreferences>>();


        // Start blocks until the host's startup completes, so services are available once this
        // method returns.
        s_host = builder.Build();
        s_host.Start();
    }

    /// <summary>
    ///     Stop Dependency Injection container
    /// </summary>
    public static void Stop()
    {
        // Waits synchronously for StopAsync on the calling thread.
        s_host!.StopAsync().GetAwaiter().GetResult();
    }

    /// <summary>
    ///     Resolve dependency
    /// </summary>
    public static T GetService<T>() where T : class
    {
        // GetRequiredService throws InvalidOperationException when T has no registration, rather
        // than returning null.
        return s_host!.Services.GetRequiredService<T>();
    }

    /// <summary>
    /// Example: "1.2.3-beta.1+abc" gives "1.2.3"; null, empty or whitespace input gives "0.0.0";
    /// text that cannot be parsed throws FormatException.
    /// </summary>
    public static string GetSemVerCore(string informationalVersion)
    {
        if (string.IsNullOrWhiteSpace(informationalVersion))
        {
            return "0.0.0";
        }

        // SemVersionStyles.Any is the lenient style, accepting forms such as a leading "v" or a
        // missing patch, so "v2.1" parses as 2.1.0; input is trimmed and capped at 1024
        // characters.
        if (!SemVersion.TryParse(informationalVersion.Trim(), SemVersionStyles.Any, out var semver, maxLength: 1024))
            throw new FormatException($"Could not parse semantic version from '{informationalVersion}'.");

        // Rebuilding from only the three numbers drops prerelease and build metadata.
        return new SemVersion(semver.Major, semver.Minor, semver.Patch).ToString();
    }
}
