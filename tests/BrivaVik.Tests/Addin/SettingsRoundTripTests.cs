/*
 * Saves user preferences and the country through the user service that AddUserWithAppData
 * registers, then reads them back through a second, separate container. Because that container
 * shares nothing in memory, the values it sees can only come from the file. Each test instance
 * uses its own AppData folder, named with a fresh GUID, and Dispose deletes that folder with
 * everything in it.
 */
using BrivaVik.Common.Models;
using FennoLio.Core.Common;
using FennoLio.Core.Common.Models;
using FennoLio.Core.Configurators.Filtering.Models;
using FennoLio.Core.User;
using FennoLio.DI.Extensions;
using FennoLio.UI.Styles;
using Microsoft.Extensions.DependencyInjection;

namespace BrivaVik.Tests.Addin;

/// <summary>
/// What SettingsView and the configurator tabs read and save, through the user service Host registers with
/// AddUserWithAppData, in a folder of its own under AppData.
/// </summary>
public class SettingsRoundTripTests : IDisposable
{
    /// <summary>
    /// The "N" format gives 32 hex digits without hyphens, so the name stays a single path segment.
    /// </summary>
    private readonly string _appName = "BrivaVikSettingsTests-" + Guid.NewGuid().ToString("N");

    private string AppFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _appName);

    public void Dispose()
    {
        // The folder may never have been created if the test failed early, so it is deleted only
        // when it exists.
        if (Directory.Exists(AppFolder)) Directory.Delete(AppFolder, true);
    }

    /// <summary>
    /// Each call builds an independent container, so any state shared between the two blocks has to
    /// come from disk.
    /// </summary>
    private ServiceProvider Build()
    {
        var services = new ServiceCollection();
        services.AddJson();
        // Germany ("DE") is the country used before any is saved. The callback changes the folder
        // name to _appName.
        services.AddUserWithAppData<UserPreferences>(Application.Name, Countries.GetByCode("DE"), c => c.ApplicationName = _appName);
        return services.BuildServiceProvider();
    }

    [Fact]
    public void SettingsAreSavedPerUserAndReadBackWithTheCountryChangeRaised()
    {
        // This provider is disposed before the file is checked and read again.
        using (var provider = Build())
        {
            var user = provider.GetRequiredService<IUserService<UserPreferences>>();
            // Nothing saved yet: the view falls back to the defaults.
            Assert.Null(user.TryGetPreference<int?>(nameof(UserPreferences.WaPlacementElevation)));
            Assert.Null(user.TryGetPreference<string>(nameof(UserPreferences.Theme)));
            Assert.Equal(Countries.Germany, user.GetCountry());

            Country? changed = null;
            // Records the country passed to CountryChanging; it stays null while the event is not
            // raised.
            user.CountryChanging += (_, country) => changed = country;
            user.SavePreference(nameof(UserPreferences.WaPlacementElevation), 450);
            user.SavePreference(nameof(UserPreferences.PlatePlacementElevation), 1100);
            user.SavePreference(nameof(UserPreferences.PlatesGroupingDistance), 150);
            user.SavePreference(nameof(UserPreferences.Theme), Theme.Dark.ToString());
            // The filters are saved under the IList<ConfiguratorFilter> type argument and read
            // back with the same type.
            user.SavePreference<IList<ConfiguratorFilter>>(nameof(UserPreferences.SelectedPlatesFilters), [new ConfiguratorFilter("Colour", "red")]);
            // Germany is already the current country, so setting it again raises no event.
            // Switching to France then raises the event with France.
            user.SetCountry(Countries.Germany);
            Assert.Null(changed);
            user.SetCountry(Countries.France);
            Assert.Equal(Countries.France, changed);
        }

        // All the preferences are stored in a single UserPreferences.json file in the app folder.
        Assert.True(File.Exists(Path.Combine(AppFolder, "UserPreferences.json")));
        using (var provider = Build())
        {
            var user = provider.GetRequiredService<IUserService<UserPreferences>>();
            Assert.Equal(450, user.TryGetPreference<int?>(nameof(UserPreferences.WaPlacementElevation)));
            Assert.Equal(1100, user.TryGetPreference<int?>(nameof(UserPreferences.PlatePlacementElevation)));
            Assert.Equal(150, user.TryGetPreference<int?>(nameof(UserPreferences.PlatesGroupingDistance)));
            Assert.Equal(Theme.Dark, Enum.Parse<Theme>(user.TryGetPreference<string>(nameof(UserPreferences.Theme))));
            Assert.Equal(Countries.France, user.GetCountry());
            var filter = Assert.Single(user.TryGetPreference<IList<ConfiguratorFilter>>(nameof(UserPreferences.SelectedPlatesFilters)));
            Assert.Equal(("Colour", "red"), (filter.PropertyName, filter.Value));
            // The preferences start from the running add-in's version.
            Assert.Equal(Application.Version, user.TryGetPreference<string>(nameof(UserPreferences.Version)));
        }
    }
}
