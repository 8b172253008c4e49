using System;

namespace FennoLio.Updates;

public interface IUpdateService
{
    /// <summary>
    /// Replaces the default install step; it receives the downloaded installer path.
    /// </summary>
    Action<string>? InstallOverrideAction { get; set; }

    /// <summary>
    /// Returns the newer update found on the server, after offering it to the user, or null.
    /// </summary>
    UpdateFileContent? CheckForUpdate(string currentVersion, bool isDevelopment = false);

    void RemoveUpdateFile();

    /// <summary>
    /// True, after showing What's New, only when the version is newer than the one last run.
    /// </summary>
    bool CheckIsFirstRunAfterUpdate(string? overrideVersion = null);
}
