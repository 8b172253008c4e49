namespace FennoLio.Core.User;

/// <summary>
/// Settings of the AppData store. ApplicationName names the folder under the user's AppData that
/// holds the settings file.
/// </summary>
public class UserStoreConfiguration
{
    public string ApplicationName { get; set; } = string.Empty;
}
