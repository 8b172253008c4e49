/*
 * Holds the test doubles that the FennoLio tests share: user settings, a user store that keeps
 * settings in memory, two small configuration types for filtering, and a message service that
 * records calls. The store serialises on save and deserialises on load, so what a test reads back
 * is a separate object. RecordingMessages turns each call into a prefixed line in Log, so tests
 * can assert on what would have been shown.
 */
using FennoLio.Core.Common;
using FennoLio.Core.Common.Abstractions;
using FennoLio.Core.Common.Models;
using FennoLio.Core.Configurators.Common.Models;
using FennoLio.Core.Configurators.Filtering.Models;
using FennoLio.Core.User;
using FennoLio.Updates;

namespace BrivaVik.Tests.FennoLioTests;

/// <summary>
/// Defaults to Austria with Elevation 300 and an empty filter list.
/// </summary>
public class TestSettings : IUserSettings, IUpdatePreferences
{
    public Country SelectedCountry { get; set; } = Countries.Austria;
    public string Version { get; set; }
    public string UpdateInstallerTempPath { get; set; }
    public int Elevation { get; set; } = 300;
    public IList<ConfiguratorFilter> Filters { get; set; } = new List<ConfiguratorFilter>();
}

/// <summary>Keeps the settings as JSON, so each Load hands out a fresh copy like a file would.</summary>
public class InMemoryUserStore : IUserStore<TestSettings>
{
    private string? _json;
    public TestSettings? Stored
    {
        // Each read deserialises again, so changes to a loaded copy do not reach the stored JSON.
        get => _json is null ? null : System.Text.Json.JsonSerializer.Deserialize<TestSettings>(_json);
        // Assigning null clears the store, so Load then returns null.
        set => _json = value is null ? null : System.Text.Json.JsonSerializer.Serialize(value);
    }
    public TestSettings? Load() => Stored;
    public void Save(TestSettings settings) => Stored = settings;
}

/// <summary>
/// Width and Colour are strings, which is the form the filter values are compared in.
/// </summary>
public class TrayConfig : ConfiguratorConfigurationBase
{
    public string Width { get; set; }
    public string Colour { get; set; }
}

public class PlateConfig : ConfiguratorConfigurationBase
{
    public string Gang { get; set; }
}

/// <summary>Records what the services ask the message window to show.</summary>
public class RecordingMessages : ITaskMessageService
{
    public List<string> Log { get; } = new();
    public void Error(string message, bool modeless = false, Action onClosing = null) => Log.Add("Error:" + message);
    /// <summary>
    /// The answer is always yes, so code that asks a question always carries on.
    /// </summary>
    public bool Question(string message, bool modeless = false, Action onClosing = null) { Log.Add("Question:" + message); return true; }
    /// <summary>
    /// showAgain is recorded, so tests can tell the two forms of the message apart.
    /// </summary>
    public void Information(string message, bool modeless = false, Action onClosing = null, bool showAgain = false) => Log.Add($"Information:{message}:{showAgain}");
    public void Warning(string message, bool modeless = false, Action onClosing = null) => Log.Add("Warning:" + message);
    public void SetTitle(string newTitle) => Log.Add("Title:" + newTitle);
    public void SetTitlePrefix(string titlePrefix) => Log.Add("Prefix:" + titlePrefix);
    public void SetWidth(int width) => Log.Add("Width:" + width);
    public void SetHeight(int height) => Log.Add("Height:" + height);
    public void SetSize(int width, int height) => Log.Add($"Size:{width}x{height}");
    public void OverrideFirstButton(string label, Action action, string style) => Log.Add("First:" + label);
    public void OverrideSecondButton(string label, Action action, string style) => Log.Add("Second:" + label);
}
