using System;
using FennoLio.Core.Common.Abstractions;
using FennoLio.Core.Common.Models;

namespace FennoLio.Core.User;

/// <summary>
/// Reads and writes the user's settings. The country has its own accessors and change event;
/// every other setting is a named preference, the name being a property of TUserSettings.
/// </summary>
public interface IUserService<TUserSettings> where TUserSettings : class, IUserSettings, new()
{
    /// <summary>
    /// Raised by SetCountry after a different country has been stored. The argument is the new
    /// country.
    /// </summary>
    event EventHandler<Country> CountryChanging;

    /// <summary>
    /// Never null: the fallback country is returned when no country is stored.
    /// </summary>
    Country GetCountry();

    void SetCountry(Country country);

    /// <summary>
    /// Returns default(T), so null for a string, when nothing is stored, when the settings have no
    /// such property, or when its value is not a T.
    /// </summary>
    T TryGetPreference<T>(string key);

    /// <summary>
    /// Stores the value in the settings property named key. An unknown key, or a value the
    /// property cannot hold, throws ArgumentException.
    /// </summary>
    void SavePreference<T>(string key, T value);
}
