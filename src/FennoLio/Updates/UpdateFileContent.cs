using System.Collections.Generic;

namespace FennoLio.Updates;

/// <summary>
/// Contains data about a software update.
/// Provides basic update information including version, messages, and download link.
/// </summary>
public sealed class UpdateFileContent
{
    /// <summary>
    /// The title of the update (usually in English).
    /// Used as fallback when no localized title is available.
    /// </summary>
    public string? Title { get; set; }

    /// <summary>
    /// Message to show when there is an update available.
    /// </summary>
    public string? MessageInit { get; set; }

    /// <summary>
    /// Message to show when the update has been downloaded.
    /// </summary>
    public string? MessageDownloaded { get; set; }

    /// <summary>
    /// The update version string.
    /// Should follow semantic versioning (e.g., "2.1.0").
    /// </summary>
    public string Version { get; set; }

    /// <summary>
    /// URL to a main changelog file of texts in different languages
    /// </summary>
    public string? Link { get; set; }

    /// <summary>
    /// Title to show when there is an update available and user can install it now.
    /// Contains localized titles for different languages.
    /// </summary>
    public Dictionary<string, string>? UpdateTitlesMultiLanguage { get; set; }

    /// <summary>
    /// Message to show when there is an update available and user can install it now.
    /// Contains localized messages for different languages.
    /// </summary>
    public Dictionary<string, string>? MessagesUpdateInitMultiLanguage { get; set; }

    /// <summary>
    /// Message to show when update is downloaded and warns to close all Revit instances.
    /// Contains localized messages for different languages.
    /// </summary>
    public Dictionary<string, string>? MessagesUpdateDownloadMultiLanguage { get; set; }
}
