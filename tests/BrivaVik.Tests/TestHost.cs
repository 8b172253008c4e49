using System.Reflection;
using FennoLio.DI.Extensions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace BrivaVik.Tests;

/// <summary>
/// Host.Start() registers WPF views and cannot run here. Tests whose code calls Host.GetService
/// put an IHost built with the same registration extensions into Host's private s_host. s_host is
/// shared, so such test classes join the "Host" collection, which runs them one at a time. So do
/// the tests that set other process-wide state: Nice3point's Context, the ribbon, ErrorHandler.
/// </summary>
public static class TestHost
{
    /// <summary>
    /// Registers AddJson() and then whatever <paramref name="register"/> adds, and makes the
    /// result Host's container.
    /// </summary>
    public static IHost Use(Action<IServiceCollection>? register = null)
    {
        var builder = new HostApplicationBuilder(new HostApplicationBuilderSettings { DisableDefaults = true });
        builder.Services.AddJson();
        register?.Invoke(builder.Services);
        var host = builder.Build();
        typeof(BrivaVik.Infrastructure.Host).GetField("s_host", BindingFlags.NonPublic | BindingFlags.Static)!.SetValue(null, host);
        return host;
    }
}

[CollectionDefinition(Name, DisableParallelization = true)]
public class HostCollection
{
    public const string Name = "Host";
}
