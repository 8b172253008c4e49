/*
 * Tests UserService with France as the default country, an in-memory store and a rule that rejects
 * a negative Elevation. A stored empty country falls back to France, and CountryChanging fires
 * only when the country actually changes. Unknown names and wrongly typed values throw
 * ArgumentException; a value that breaks the rule throws InvalidOperationException. After these
 * failures the stored Elevation is still 300.
 */
using FennoLio.Core.Common;
using FennoLio.Core.Common.Models;
using FennoLio.Core.User;

namespace BrivaVik.Tests.FennoLioTests;

public class UserSettingsTests
{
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
