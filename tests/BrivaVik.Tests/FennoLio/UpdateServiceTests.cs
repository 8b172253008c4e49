/*
 * Tests UpdateService against a real HTTP listener on the loopback address. Each test instance
 * starts a LocalServer on a free port, points the config's server URL at it and uses a unique temp
 * directory, then builds the service with the JSON service, a message recorder and a UserService
 * on an in-memory store. The private server read is called by reflection, and Dispose closes the
 * listener and deletes the temp directory.
 */
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using FennoLio.Core.Common;
using FennoLio.Core.Common.Models;
using FennoLio.Core.User;
using FennoLio.DI.Extensions;
using FennoLio.Core.Json;
using FennoLio.Updates;
using Microsoft.Extensions.DependencyInjection;

namespace BrivaVik.Tests.FennoLioTests;

public class UpdateServiceTests : IDisposable
{
    private sealed class Config : IUpdateConfig
    {
        public string UpdateServerDirectoryUrl { get; set; }
        public string UpdateFileName => "Update.json";
        public string DevelopmentUpdateFileName => "Update-dev.json";
        public string? TempDirPath { get; set; }
        public string? TempUpdateFileName => "UpdateTemp.json";
        public string? Version { get; set; } = "1.0.0";
        public string AppName => "Tests";
        /// <summary>
        /// The two title entries and the one English_GB message set up both the language pick and
        /// the fallback checked below.
        /// </summary>
        public Country Country => Countries.Austria;
        public IReadOnlyDictionary<string, string>? WhatsNewTitles { get; set; } = new Dictionary<string, string> { ["English_GB"] = "New", ["German"] = "Neu" };
        public IReadOnlyDictionary<string, string>? WhatsNewMessages { get; set; } = new Dictionary<string, string> { ["English_GB"] = "Changes" };
    }

    /// <summary>Serves the files of the dictionary from 127.0.0.1; anything else is a 404.</summary>
    private sealed class LocalServer : IDisposable
    {
        private readonly HttpListener _listener = new();
        public Dictionary<string, string> Files { get; } = new();
        public string Url { get; }

        public LocalServer()
        {
            // Binding to port 0 lets the OS choose a free port. The probe is stopped so that
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = $"http://127.0.0.1:{port}/updates/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            _ = Task.Run(Serve);
        }

        /// <summary>
        /// Runs until the listener stops. GetContextAsync throws once the listener is closed, and
        /// the catch ends the loop.
        /// </summary>
        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); } catch { return; }
                // Files are keyed by the last URL segment, so "/updates/Update.json" looks up
                // "Update.json". A missing key gives 404 with an empty body.
                var found = Files.TryGetValue(context.Request.Url!.Segments.Last(), out var body);
                var bytes = Encoding.UTF8.GetBytes(body ?? "");
                context.Response.StatusCode = found ? 200 : 404;
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            if (_listener.IsListening) _listener.Close();
        }
    }

    private readonly string _temp = Path.Combine(Path.GetTempPath(), "fcore-update-" + Guid.NewGuid().ToString("N"));
    private readonly LocalServer _server = new();
    private readonly Config _config;
    private readonly InMemoryUserStore _store = new();
    private readonly RecordingMessages _messages = new();
    private readonly UpdateService<TestSettings> _service;

    public UpdateServiceTests()
    {
        _config = new Config { UpdateServerDirectoryUrl = _server.Url, TempDirPath = _temp };
        var json = new ServiceCollection().AddJson().BuildServiceProvider().GetRequiredService<IJsonService>();
        _service = new UpdateService<TestSettings>(_config, json, _messages, new UserService<TestSettings>(Countries.Austria, _store, null));
    }

    public void Dispose()
    {
        _server.Dispose();
        if (Directory.Exists(_temp)) Directory.Delete(_temp, true);
    }

    /// <summary>
    /// Reflection writes the out parameter back into args[0], which is why the result is read from
    /// the array after Invoke.
    /// </summary>
    private (bool, UpdateFileContent?) TryRead(bool isDevelopment)
    {
        var args = new object?[] { null, isDevelopment };
        var ok = (bool)typeof(UpdateService<TestSettings>)
            .GetMethod("TryReadUpdateJsonFromServer", BindingFlags.NonPublic | BindingFlags.Instance)!
            .Invoke(_service, args)!;
        return (ok, (UpdateFileContent?)args[0]);
    }

    [Fact]
    public void UpdateJsonIsReadFromTheServerInTheUsersLanguage()
    {
        _server.Files["Update.json"] = """
            {"Version":"2.0.0","Title":"Update","UpdateTitlesMultiLanguage":{"English_GB":"New","German":"Neu"},
             "MessagesUpdateInitMultiLanguage":{"French":"Nouveau"}}
            """;
        _server.Files["Update-dev.json"] = """{"Version":"2.1.0-beta.1"}""";

        // The release file is read. Only the German title is kept, and the single French message
        // comes back under the German key. A copy is saved as UpdateTemp.json in the temp
        // directory.
        var (ok, file) = TryRead(false);
        Assert.True(ok);
        Assert.Equal("2.0.0", file!.Version);
        Assert.Equal(new Dictionary<string, string> { ["German"] = "Neu" }, file.UpdateTitlesMultiLanguage);
        Assert.Equal(new Dictionary<string, string> { ["German"] = "Nouveau" }, file.MessagesUpdateInitMultiLanguage);
        Assert.Null(file.MessagesUpdateDownloadMultiLanguage);
        Assert.True(File.Exists(Path.Combine(_temp, "UpdateTemp.json")));
        // The development flag reads Update-dev.json instead.
        Assert.Equal("2.1.0-beta.1", TryRead(true).Item2!.Version);

        // No update is offered for an equal version, for the pre-release 3.0.0-alpha, or for a
        // blank version. These checks also remove the temp copy.
        Assert.Null(_service.CheckForUpdate("2.0.0"));
        Assert.Null(_service.CheckForUpdate("3.0.0-alpha"));
        Assert.False(File.Exists(Path.Combine(_temp, "UpdateTemp.json")));
        Assert.Null(_service.CheckForUpdate(" "));
    }

    [Fact]
    public void AMissingBrokenOrUnreachableUpdateFileReportsNoUpdate()
    {
        // A 404, truncated JSON and a closed server all give (false, null). The file added after
        // Dispose is never served, because the listener is already closed.
        Assert.Equal((false, (UpdateFileContent?)null), TryRead(false));
        _server.Files["Update.json"] = "{\"Version\":";
        Assert.Equal((false, (UpdateFileContent?)null), TryRead(false));
        Assert.Null(_service.CheckForUpdate("1.0.0"));

        _server.Dispose();
        _server.Files["Update.json"] = """{"Version":"9.0.0"}""";
        Assert.Equal((false, (UpdateFileContent?)null), TryRead(false));
    }

    /// <summary>
    /// Versions are compared by number, not as text: 1.10.0 is newer than 1.9.0, and 1.99.0 is
    /// older than 2.0.0.
    /// </summary>
    [Theory]
    [InlineData("1.9.0", "1.10.0", true)]
    [InlineData("2.0.0", "1.99.0", false)]
    public void WhatsNewIsShownOnceForANewerVersion(string lastRun, string current, bool newer)
    {
        _store.Stored = new TestSettings { Version = lastRun };

        Assert.Equal(newer, _service.CheckIsFirstRunAfterUpdate(current));

        // The stored version is raised only when the current version is newer.
        Assert.Equal(newer ? current : lastRun, _store.Stored!.Version);
        // The German title is used; the message is the English_GB text, since no German one is
        // configured.
        string[] shown = newer ? ["Title:Neu", "Size:800x600", "Information:Changes:True"] : [];
        Assert.Equal(shown, _messages.Log);
    }

    [Fact]
    public void TheFirstRunEverOnlyRecordsTheVersion()
    {
        // With no stored settings, the call only records the config version 1.0.0 and shows
        // nothing.
        Assert.False(_service.CheckIsFirstRunAfterUpdate());
        Assert.Equal("1.0.0", _store.Stored!.Version);
        Assert.Empty(_messages.Log);

        // With no messages configured, a newer version still counts as the first run after an
        // update, but nothing is shown.
        _config.WhatsNewMessages = null;
        Assert.True(_service.CheckIsFirstRunAfterUpdate("1.1.0"));
        Assert.Empty(_messages.Log);
    }
}
