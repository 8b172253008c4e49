using FennoLio.Core.Common;
using FennoLio.Core.Common.Models;
using FennoLio.Core.Configurators.Filtering.Models;
using FennoLio.Core.User;
using FennoLio.DI.Extensions;
using Microsoft.Extensions.DependencyInjection;

namespace BrivaVik.Tests.FennoLioTests;

public class UserSettingsTests : IDisposable
{
    private readonly string _appName = "BrivaVikTests-" + Guid.NewGuid().ToString("N");

    private string AppFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _appName);

    public void Dispose()
    {
        if (Directory.Exists(AppFolder)) Directory.Delete(AppFolder, true);
    }

    private ServiceProvider Build(Func<IReadOnlyDictionary<string, object>, bool> validator = null)
    {
        var services = new ServiceCollection();
        services.AddJson();
        services.AddUserWithAppData<TestSettings>("unused", Countries.Germany, c => c.ApplicationName = _appName, validator);
        return services.BuildServiceProvider();
    }

    [Fact]
    public void SettingsAreStoredAsJsonUnderAppDataAndReadBack()
    {
        using (var provider = Build())
        {
            var user = provider.GetRequiredService<IUserService<TestSettings>>();
            Country raised = null;
            user.CountryChanging += (_, c) => raised = c;

            Assert.Equal(Countries.Germany, user.GetCountry());
            Assert.Null(user.TryGetPreference<string>("Version"));

            user.SetCountry(Countries.Austria);
            user.SavePreference("Version", "1.2.3");
            user.SavePreference("elevation", 450);
            user.SavePreference<IList<ConfiguratorFilter>>("Filters", [new ConfiguratorFilter("Colour", "red")]);
            Assert.Equal(Countries.Austria, raised);
        }

        Assert.True(File.Exists(Path.Combine(AppFolder, "TestSettings.json")));
        using (var provider = Build())
        {
            var user = provider.GetRequiredService<IUserService<TestSettings>>();
            Assert.Equal(Countries.Austria, user.GetCountry());
            Assert.Equal("1.2.3", user.TryGetPreference<string>("version"));
            Assert.Equal(450, user.TryGetPreference<int>("Elevation"));
            var filter = Assert.Single(user.TryGetPreference<IList<ConfiguratorFilter>>("Filters"));
            Assert.Equal(("Colour", "red"), (filter.PropertyName, filter.Value));
            Assert.Equal(Countries.Austria.LanguageRvtKey, user.GetCountry().LanguageRvtKey);
        }
    }

    [Fact]
    public void CountryChangePreferencesAndValidationRules()
    {
        var store = new InMemoryUserStore();
        var user = new UserService<TestSettings>(Countries.France, store, values => (int)values["Elevation"] >= 0);
        var raised = new List<Country>();
        user.CountryChanging += (_, c) => raised.Add(c);

        store.Stored = new TestSettings { SelectedCountry = new Country() };
        Assert.Equal(Countries.France, user.GetCountry());
        user.SetCountry(Countries.France);
        user.SetCountry(Countries.Poland);
        user.SetCountry(Countries.Poland);
        Assert.Equal([Countries.Poland], raised);

        Assert.Throws<ArgumentException>(() => user.SavePreference("Missing", "x"));
        Assert.Throws<ArgumentException>(() => user.SavePreference("Elevation", "high"));
        Assert.Throws<InvalidOperationException>(() => user.SavePreference("Elevation", -1));
        Assert.Equal(300, store.Stored.Elevation);
        Assert.Null(user.TryGetPreference<string>("Elevation"));
    }
}
