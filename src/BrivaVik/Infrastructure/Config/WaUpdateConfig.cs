/*
 * Supplies the update settings read through IUpdateConfig: the update server folder, the manifest
 * file names, a temp folder under the system temp path, the running assembly's version and the
 * user's country. Every property is computed on each read, so the What's New dictionaries, keyed
 * "English_GB", are rebuilt on every access.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using FennoLio.Core.Common.Models;
using FennoLio.Core.User;
using FennoLio.Updates;
using BrivaVik.Common.Models;

namespace BrivaVik.Infrastructure.Config;

internal sealed class WaUpdateConfig : IUpdateConfig
{
    private readonly IUserService<UserPreferences> _userService;

    public WaUpdateConfig(IUserService<UserPreferences> userService)
    {
        _userService = userService;
    }

    public string UpdateServerDirectoryUrl => "https://updates.example/BIM/BrivaVik";
    public string UpdateFileName => "UpdateBrivaVik.json";
    public string DevelopmentUpdateFileName => "UpdateBrivaVik-development.json";
    public string TempDirPath => Path.Combine(Path.GetTempPath(), Application.Name);
    public string TempUpdateFileName => "UpdateBrivaVikTemp.json";
    /// <summary>
    /// Falls back to "0.0.0" when the assembly has no informational version attribute; otherwise
    /// the text is returned unchanged, suffixes included, and Host.GetSemVerCore can reduce it to
    /// major.minor.patch.
    /// </summary>
    public string Version => Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion ?? "0.0.0";
    public string AppName => Application.Title;

    /// <summary>
    /// Asked of the user service on every read, so a changed preference shows up here without
    /// rebuilding this singleton.
    /// </summary>
    public Country Country => _userService.GetCountry();

    public IReadOnlyDictionary<string, string> WhatsNewTitles => new Dictionary<string, string>
    {
        {"English_GB","What's New in BrivaVik"},
    };

    public IReadOnlyDictionary<string, string> WhatsNewMessages => new Dictionary<string, string>
    {
        {"English_GB",""}
    };
}
