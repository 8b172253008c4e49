using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Windows.Threading;
using FennoLio.Core.Common.Abstractions;
using FennoLio.Core.Json;
using FennoLio.Core.Common;
using FennoLio.Core.User;
using FennoLio.Updates.Views;
using System.Threading;

namespace FennoLio.Updates;

/// <summary>
/// Main service for handling software updates in FennoLio.
/// Provides comprehensive update management including version checking, 
/// downloading, installation, and post-update dialog display.
/// 
/// Key features:
/// - Semantic version comparison and validation
/// - Localized update messages and dialogs with automatic change detection
/// - Asynchronous file downloading
/// - Post-update notification dialogs
/// - User preference integration
/// 
/// Usage:
/// 1. Configure IUpdateConfig with your repository settings
/// 2. Inject IUpdateService via dependency injection
/// 3. Call CheckForUpdate() on startup
/// 4. Show the What's New message after updates using CheckIsFirstRunAfterUpdate()
/// </summary>
public partial class UpdateService<TUserSettings>(
    IUpdateConfig config,
    IJsonService jsonService, 
    ITaskMessageService msgService,
    IUserService<TUserSettings> userService) 
    : IUpdateService where TUserSettings : class, IUserSettings, IUpdatePreferences, new()
{ 
    private readonly IUpdateConfig _config = config;
    private readonly IJsonService _jsonService = jsonService;
    private readonly ITaskMessageService _msgService = msgService;
    private readonly IUserService<TUserSettings> _userService = userService;

    public Action<string>? InstallOverrideAction { get; set; }
    /// <summary>
    /// Both config values must be set, because Path.Combine throws on a null argument.
    /// </summary>
    private string UpdateFilePath => Path.Combine(_config.TempDirPath!, _config.TempUpdateFileName!);

    // Legacy method
    public UpdateFileContent? CheckForUpdate(string currentVersion, bool isDevelopment = false)
    {
        // Run update process with raw HTTP request
        var updateFile = RunSoftwareUpdateProcess(currentVersion, isDevelopment);

        if (updateFile is not null && !string.IsNullOrWhiteSpace(updateFile.Version))
        {
            ShowUpdateDialog(updateFile);
        }

        // Runs whether or not an update was found.
        RemoveUpdateFile();
        return updateFile;
    }


    /// <summary>
    /// Removes the temporary update content file from the filesystem.
    /// Should be called after update process completion to clean up temporary files.
    /// </summary>
    public void RemoveUpdateFile()
    {
        if (File.Exists(UpdateFilePath))
            File.Delete(UpdateFilePath);
    }

    /// <summary>
    /// Checks if the user is running the application for the first time after an update.
    /// Compares current app version with last version run by the user and confirms true if version has changed.
    /// </summary>
    /// <returns>True if first run after update, false otherwise</returns>
    public bool CheckIsFirstRunAfterUpdate(string? overrideVersion = null)
    {
        var version = !string.IsNullOrWhiteSpace(overrideVersion) ? overrideVersion : _config.Version;
        var lastRunVersion = _userService.TryGetPreference<string>(
            "Version");

        // The user has never run the app before
        if (string.IsNullOrEmpty(lastRunVersion))
        {
            // A first-ever run records the version and returns false, so a fresh install shows no
            // what's-new message.
            _userService.SavePreference(
                "Version", version);
            return false;
        }

        // Only a newer version counts; the same or an older one leaves the stored value as it is.
        // A null or empty version throws in SemVer.
        if (IsVersionBigger(version!, lastRunVersion))
        {
            // Saved before the dialog, so a failure while showing it does not bring the dialog
            // back on the next run.
            _userService.SavePreference("Version", version);
            ShowWhatsNewDialog();

            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Determines whether an update is available for the software.
    /// </summary>
    /// <param name="currentVersion">The current version of the software.</param>
    /// <param name="isDevelopment">Whether to check for development/test updates.</param>
    /// <returns>The update file content if a newer version is available, null otherwise.</returns>
    private UpdateFileContent? RunSoftwareUpdateProcess(string currentVersion, bool isDevelopment)
    {
        if (string.IsNullOrWhiteSpace(currentVersion))
            return null;

        bool success = TryReadUpdateJsonFromServer(out var updateFile, isDevelopment);
        if (success && updateFile is not null && !string.IsNullOrWhiteSpace(updateFile.Version) && IsVersionBigger(updateFile.Version, currentVersion))
        {
            return updateFile;
        }
        return null;
    }

    /// <summary>
    /// Reduces the texts to one entry keyed by the current language. If that language is missing,
    /// the first value enumerated is stored under the current key: key "x" with {"a": "A"} gives
    /// {"x": "A"}. Null or empty input gives null.
    /// </summary>
    private Dictionary<string, string>? ResolveLocalised(Dictionary<string, string>? multiLanguage)
    {
        if (multiLanguage is null || multiLanguage.Count == 0)
            return null;

        var key = _config.Country.LanguageRvtKey;
        string value = multiLanguage.TryGetValue(key, out var v)
                       ? v
                       : multiLanguage.Values.First();
        return new() { { key, value } };
    }

    /// <summary>
    /// Displays the update notification dialog using first localised texts for current language.
    /// Called when a newer version is available. Allows user to download or postpone the update process.
    /// </summary>
    private void ShowUpdateDialog(UpdateFileContent updateFile)
    {
        // Store the installer path in the user service for later use
        Action<string> installerPathCallback = (installerPath) => 
        {
            // Runs on the dialog thread, not the caller's.
            _userService.SavePreference("UpdateInstallerTempPath", installerPath);
        };

        // Create update dialog controls
        var thread = new Thread(() =>
        {
            try
            {
                // Lets awaited work inside the dialog continue on this thread.
                SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(Dispatcher.CurrentDispatcher));

                var dialog = new UpdateDialog
                {
                    UpdateFile = updateFile,
                    TempDirPath = _config.TempDirPath,
                    AppName = _config.AppName,
                    InstallOverrideAction = InstallOverrideAction
                };

                dialog.InstallerDownloaded += (installerPath) => installerPathCallback(installerPath);

                // Exceptions on this dispatcher are marked handled and close the dialog instead of
                // reaching the host.
                dialog.Dispatcher.UnhandledException += (s, e) =>
                {
                    e.Handled = true;
                    try { dialog.Close(); } catch { }
                };

                // Shutting the dispatcher down makes Dispatcher.Run return, so the thread can end.
                dialog.Closed += (_, _) => dialog.Dispatcher.BeginInvokeShutdown(DispatcherPriority.Background);

                dialog.Show();   // non-blocking
                Dispatcher.Run();
            }
            catch (Exception)
            {
            }
        });
        // WPF windows need an STA thread. With its own dispatcher, the dialog stays responsive
        // while the caller returns at once.
        thread.SetApartmentState(ApartmentState.STA);
        // A foreground thread keeps the process alive until the dialog closes.
        thread.IsBackground = false;
        thread.Start();
    }

    private void ShowWhatsNewDialog()
    {
        if (_config.WhatsNewTitles is null || _config.WhatsNewMessages is null)
            return;

        // Falls back to the first title when the language is missing. An empty dictionary gives
        // null, and the check below then shows nothing.
        string title = _config.WhatsNewTitles.TryGetValue(
                 _config.Country.LanguageRvtKey, out var localisedTitle)
               ? localisedTitle
               : _config.WhatsNewTitles.Values.FirstOrDefault();

        string message = _config.WhatsNewMessages.TryGetValue(
                 _config.Country.LanguageRvtKey, out var localisedMessage)
               ? localisedMessage
               : _config.WhatsNewMessages.Values.FirstOrDefault();

        if (string.IsNullOrWhiteSpace(title) || string.IsNullOrWhiteSpace(message))
            return;

        _msgService.SetTitle(title);
        _msgService.SetSize(800, 600);
        _msgService.Information(message, showAgain: true);
    }
    private static bool IsVersionBigger(string incoming, string current)
    {
        return SemVer.IsVersionBigger(incoming, current);
    }
}
