namespace FennoLio.Updates;

/// <summary>
/// The user settings UpdateService reads and writes, by these property names.
/// </summary>
public interface IUpdatePreferences
{
    /// <summary>
    /// The version the user last ran.
    /// </summary>
    string Version { get; set; }

    /// <summary>
    /// Where the last downloaded installer was saved.
    /// </summary>
    string UpdateInstallerTempPath { get; set; }
}
