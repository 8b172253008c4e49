using System.Collections.Generic;
using FennoLio.Core.Common.Models;

namespace FennoLio.Updates;

/// <summary>
/// Where and how an application looks for its updates, and the texts it shows after one.
/// </summary>
public interface IUpdateConfig
{
    /// <summary>
    /// The folder URL on the update server that holds the update files.
    /// </summary>
    string UpdateServerDirectoryUrl { get; }

    /// <summary>
    /// The update JSON for releases, read from UpdateServerDirectoryUrl.
    /// </summary>
    string UpdateFileName { get; }

    /// <summary>
    /// The update JSON read instead of UpdateFileName when checking for development updates.
    /// </summary>
    string DevelopmentUpdateFileName { get; }

    /// <summary>
    /// Local folder for the downloaded update JSON and installer.
    /// </summary>
    string? TempDirPath { get; }

    string? TempUpdateFileName { get; }

    /// <summary>
    /// The running application's version.
    /// </summary>
    string? Version { get; }

    string AppName { get; }

    /// <summary>
    /// Its LanguageRvtKey picks the texts shown to the user.
    /// </summary>
    Country Country { get; }

    /// <summary>
    /// What's New texts keyed by LanguageRvtKey. Null shows no What's New message.
    /// </summary>
    IReadOnlyDictionary<string, string>? WhatsNewTitles { get; }

    IReadOnlyDictionary<string, string>? WhatsNewMessages { get; }
}
