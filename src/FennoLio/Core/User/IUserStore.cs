using FennoLio.Core.Common.Abstractions;

namespace FennoLio.Core.User;

/// <summary>
/// Persists one settings object per user.
/// </summary>
public interface IUserStore<TUserSettings> where TUserSettings : class, IUserSettings, new()
{
    /// <summary>
    /// Returns null when nothing has been stored yet.
    /// </summary>
    TUserSettings? Load();

    void Save(TUserSettings settings);
}
