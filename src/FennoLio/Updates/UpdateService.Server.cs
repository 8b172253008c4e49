using System;
using System.IO;
using System.Net.Http;

namespace FennoLio.Updates;

public partial class UpdateService<TUserSettings>
{
    /// <summary>
    /// Downloads the update JSON (the development file when isDevelopment is set) from
    /// UpdateServerDirectoryUrl into UpdateFilePath, then reads it with the JSON service and
    /// reduces its texts to the current language. Any failure, an HTTP error status included,
    /// gives false and a null updateFile.
    /// </summary>
    private bool TryReadUpdateJsonFromServer(out UpdateFileContent? updateFile, bool isDevelopment)
    {
        updateFile = null;
        var fileName = isDevelopment ? _config.DevelopmentUpdateFileName : _config.UpdateFileName;
        var url = $"{_config.UpdateServerDirectoryUrl.TrimEnd('/')}/{fileName}";

        try
        {
            using var client = new HttpClient();
            using var response = client.GetAsync(url).GetAwaiter().GetResult();
            response.EnsureSuccessStatusCode();

            Directory.CreateDirectory(_config.TempDirPath!);
            using (var file = File.Create(UpdateFilePath))
            {
                response.Content.CopyToAsync(file).GetAwaiter().GetResult();
            }

            var content = _jsonService.Deserialize<UpdateFileContent>(File.ReadAllText(UpdateFilePath));
            if (content is null)
            {
                return false;
            }

            content.UpdateTitlesMultiLanguage = ResolveLocalised(content.UpdateTitlesMultiLanguage);
            content.MessagesUpdateInitMultiLanguage = ResolveLocalised(content.MessagesUpdateInitMultiLanguage);
            content.MessagesUpdateDownloadMultiLanguage = ResolveLocalised(content.MessagesUpdateDownloadMultiLanguage);
            updateFile = content;
            return true;
        }
        catch (Exception)
        {
            // The update check must never stop the application; no update is reported instead.
            return false;
        }
    }
}
