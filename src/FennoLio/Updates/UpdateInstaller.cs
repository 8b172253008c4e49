using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace FennoLio.Updates;

/// <summary>
/// The work behind UpdateDialog: its texts, the installer download and the install step.
/// </summary>
public static class UpdateInstaller
{
    /// <summary>
    /// The first non-empty localised text (UpdateService has reduced the texts to the current
    /// language), else the fallback, else an empty string.
    /// </summary>
    public static string GetText(Dictionary<string, string>? localised, string? fallback)
    {
        return localised?.Values.FirstOrDefault(v => !string.IsNullOrWhiteSpace(v)) ?? fallback ?? string.Empty;
    }

    /// <summary>
    /// Where the installer at downloadUrl is saved: its file name in tempDirPath.
    /// </summary>
    public static string GetInstallerPath(string downloadUrl, string tempDirPath)
    {
        var fileName = Path.GetFileName(new Uri(downloadUrl).LocalPath);
        if (string.IsNullOrEmpty(fileName))
        {
            throw new ArgumentException($"The download link '{downloadUrl}' names no file.", nameof(downloadUrl));
        }

        return Path.Combine(tempDirPath, fileName);
    }

    /// <summary>
    /// Downloads the installer into tempDirPath, creating the folder, and returns its path. An
    /// existing file of that name is replaced. An HTTP error status throws HttpRequestException.
    /// </summary>
    public static async Task<string> DownloadAsync(string downloadUrl, string tempDirPath)
    {
        var installerPath = GetInstallerPath(downloadUrl, tempDirPath);
        Directory.CreateDirectory(tempDirPath);

        using var client = new HttpClient();
        using var response = await client.GetAsync(downloadUrl, HttpCompletionOption.ResponseHeadersRead);
        response.EnsureSuccessStatusCode();
        await using var target = File.Create(installerPath);
        await response.Content.CopyToAsync(target);
        return installerPath;
    }

    /// <summary>
    /// Runs installOverrideAction with the installer path when it is set; otherwise starts the
    /// installer through the shell.
    /// </summary>
    public static void Install(string installerPath, Action<string>? installOverrideAction)
    {
        if (installOverrideAction != null)
        {
            installOverrideAction(installerPath);
            return;
        }

        Process.Start(new ProcessStartInfo(installerPath) { UseShellExecute = true });
    }
}
