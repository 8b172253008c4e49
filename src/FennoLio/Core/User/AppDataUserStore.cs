using System;
using System.IO;
using FennoLio.Core.Common.Abstractions;
using FennoLio.Core.Json;

namespace FennoLio.Core.User;

/// <summary>
/// Stores the settings as JSON in %AppData%\{ApplicationName}\{TUserSettings}.json. The path is
/// built on each access, so a changed ApplicationName takes effect at once.
/// </summary>
public class AppDataUserStore<TUserSettings>(UserStoreConfiguration configuration, IJsonService jsonService)
    : IUserStore<TUserSettings> where TUserSettings : class, IUserSettings, new()
{
    private readonly UserStoreConfiguration _configuration = configuration;
    private readonly IJsonService _jsonService = jsonService;

    private string DirectoryPath => Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _configuration.ApplicationName);

    private string FilePath => Path.Combine(DirectoryPath, $"{typeof(TUserSettings).Name}.json");

    public TUserSettings? Load()
    {
        if (!File.Exists(FilePath))
        {
            return null;
        }

        // An empty or unreadable file throws here rather than silently resetting the settings.
        return _jsonService.Deserialize<TUserSettings>(File.ReadAllText(FilePath));
    }

    public void Save(TUserSettings settings)
    {
        Directory.CreateDirectory(DirectoryPath);
        File.WriteAllText(FilePath, _jsonService.Serialize(settings));
    }
}
