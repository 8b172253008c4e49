using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FennoLio.Core.Common.Abstractions;
using FennoLio.Core.Common.Models;

namespace FennoLio.Core.User;

/// <summary>
/// Reads the settings from the store on every call, so all instances see the last saved state.
/// Each change is a load, modify and save.
/// </summary>
public class UserService<TUserSettings> : IUserService<TUserSettings>
    where TUserSettings : class, IUserSettings, new()
{
    private readonly Country _fallbackCountry;
    private readonly IUserStore<TUserSettings> _store;
    private readonly Func<IReadOnlyDictionary<string, object>, bool>? _validator;

    /// <param name="fallbackCountry">Returned by GetCountry while no country is stored.</param>
    /// <param name="store">Where the settings are kept.</param>
    /// <param name="validator">
    /// Receives the settings about to be saved as property name to value. Returning false rejects
    /// the save. May be null.
    /// </param>
    public UserService(Country fallbackCountry, IUserStore<TUserSettings> store,
        Func<IReadOnlyDictionary<string, object>, bool>? validator)
    {
        _fallbackCountry = fallbackCountry;
        _store = store;
        _validator = validator;
    }

    public event EventHandler<Country> CountryChanging;

    public Country GetCountry()
    {
        var country = _store.Load()?.SelectedCountry;
        // A settings file without a usable country counts as none stored.
        return string.IsNullOrWhiteSpace(country?.Code) ? _fallbackCountry : country!;
    }

    public void SetCountry(Country country)
    {
        var changed = !GetCountry().Equals(country);
        var settings = _store.Load() ?? new TUserSettings();
        settings.SelectedCountry = country;
        Save(settings);

        // Raised after saving, so handlers that read the settings see the new country.
        if (changed)
        {
            CountryChanging?.Invoke(this, country);
        }
    }

    public T TryGetPreference<T>(string key)
    {
        var settings = _store.Load();
        if (settings is null)
        {
            return default;
        }

        var property = FindProperty(key);
        return property?.GetValue(settings) is T value ? value : default;
    }

    public void SavePreference<T>(string key, T value)
    {
        var property = FindProperty(key) ?? throw new ArgumentException(
            $"'{typeof(TUserSettings).Name}' has no settable property '{key}'.", nameof(key));

        var settings = _store.Load() ?? new TUserSettings();
        // SetValue throws ArgumentException for a value the property cannot hold, before
        // anything is saved.
        property.SetValue(settings, value);
        Save(settings);
    }

    private void Save(TUserSettings settings)
    {
        if (_validator is not null && !_validator(ToDictionary(settings)))
        {
            throw new InvalidOperationException($"The {typeof(TUserSettings).Name} failed validation and were not saved.");
        }

        _store.Save(settings);
    }

    /// <summary>
    /// Public instance properties, matched ignoring case. Read-only ones are left out, because a
    /// preference must round-trip.
    /// </summary>
    private static PropertyInfo? FindProperty(string key)
    {
        if (string.IsNullOrWhiteSpace(key))
        {
            return null;
        }

        return typeof(TUserSettings).GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0
                                 && p.Name.Equals(key, StringComparison.OrdinalIgnoreCase));
    }

    private static IReadOnlyDictionary<string, object> ToDictionary(TUserSettings settings)
    {
        return typeof(TUserSettings).GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
            .ToDictionary(p => p.Name, p => p.GetValue(settings), StringComparer.OrdinalIgnoreCase);
    }
}
