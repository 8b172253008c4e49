/*
 * Covers the single-type filtering service and the set filtering service that follows the user's
 * country. The first test adds, replaces, removes and clears filters on four trays and records the
 * events each change raises. The second puts trays and plates in one repository and ties a set
 * service to a user service. Initializing adds a country filter for each type, changing the user's
 * country moves every type to the new country, and Dispose stops the service from following.
 */
using FennoLio.Core.Common;
using FennoLio.Core.Configurators.Filtering.Abstractions;
using FennoLio.Core.Configurators.Filtering.Services;
using FennoLio.Core.Configurators.Repository;
using FennoLio.Core.User;

namespace BrivaVik.Tests.FennoLioTests;

public class FilteringTests
{
    /// <summary>
    /// Two trays per country; in DE both are red, in AT one is blue (100) and one is red (300).
    /// </summary>
    private static List<TrayConfig> Trays() =>
    [
        new() { Width = "100", Colour = "red", Country = "DE" },
        new() { Width = "100", Colour = "blue", Country = "AT" },
        new() { Width = "200", Colour = "red", Country = "DE" },
        new() { Width = "300", Colour = "red", Country = "AT" },
    ];

    [Fact]
    public void FiltersAreReplacedRemovedAndClearedWithTheirEvents()
    {
        var source = Trays();
        IConfiguratorFilteringService<TrayConfig> service = new ConfiguratorFilteringService<TrayConfig>(source);
        // The service still sees four trays after the source list is cleared, so it keeps its own
        // copy.
        source.Clear();
        var events = new List<string>();
        service.FilterAdded += (_, f) => events.Add($"+{f.PropertyName}={f.Value}");
        service.FilterRemoved += (_, f) => events.Add($"-{f.PropertyName}={f.Value}");
        service.FiltersCleared += (_, _) => events.Add("clear");

        service.AddFilter("Width", "100");
        // The snapshot does not change when filters change later.
        var snapshot = service.GetFilters();
        service.AddFilter("Width", "200");
        // An unknown property is ignored without any event.
        service.AddFilter("Unknown", "x");
        // Replacing a filter on the same property raises a removal and then an add.
        Assert.Equal(["+Width=100", "-Width=100", "+Width=200"], events);
        // Property names match regardless of case.
        Assert.Equal("200", service.GetFilterValue("WIDTH"));
        Assert.Single(service.Filtered);

        service.RemoveFilter("Width");
        // Without cascade, Filtered is left as it was after a removal, until the next change.
        Assert.Single(service.Filtered);
        // Values also match regardless of case, and this filter is applied to the whole set: only
        // the blue Austrian tray matches.
        service.AddFilter("colour", "BLUE");
        Assert.Equal("AT", service.Filtered.Single().Country);
        Assert.Equal(("Width", "100"), (snapshot.Single().PropertyName, snapshot.Single().Value));
        Assert.Equal(4, service.All.Count);
        Assert.Throws<NotSupportedException>(() => ((IList<TrayConfig>)service.All).Add(new TrayConfig()));
        // With cascade, the result is rebuilt and all four trays come back.
        service.RemoveFilter("Colour", withCascade: true);
        Assert.Equal(4, service.Filtered.Count);
        Assert.False(service.Contains("Colour"));

        events.Clear();
        service.AddFilter("Width", "100");
        // Passing filters to Clear replaces the current ones, raising one "clear" event and no add
        // events. Width 300 and red match the one tray.
        service.Clear([("width", "300"), ("Colour", "red")]);
        Assert.Equal(["+Width=100", "clear"], events);
        Assert.Equal("300", service.Filtered.Single().Width);

        service.Clear();
        Assert.Empty(service.GetFilters());
        Assert.Equal(4, service.Filtered.Count);
    }

    [Fact]
    public void CountryFilterOfEveryTypeFollowsTheUsersCountry()
    {
        var repository = new ConfiguratorSetRepositoryBase();
        repository.Add(Trays());
        repository.Add<PlateConfig>([new() { Gang = "1", Country = "DE" }, new() { Gang = "2", Country = "AT" }]);
        // The user starts in Germany.
        var user = new UserService<TestSettings>(Countries.Germany, new InMemoryUserStore(), null);
        var service = new ConfiguratorSetFilteringService<TestSettings>(repository, user);
        var added = new List<(string, string, Type)>();
        service.FilterAdded += (_, f) => added.Add(f);

        // Filters cannot be read before Initialize.
        Assert.Throws<InvalidOperationException>(() => service.GetAllFilters());
        // One that was never initialized is disposed quietly, as its container does.
        new ConfiguratorSetFilteringService<TestSettings>(repository, user).Dispose();
        // Initialize gives each registered type a country filter from the user's country, here DE.
        service.Initialize(repository.GetAllTypes());
        service.AddFilterForConfiguration<TrayConfig>("Colour", "red");

        // Both German trays are red, so two remain.
        Assert.All(repository.GetFiltered<TrayConfig>(), t => Assert.Equal("DE", t.Country));
        Assert.Equal(2, repository.GetFiltered<TrayConfig>().Count());
        Assert.Equal("DE", repository.GetFiltered<PlateConfig>().Single().Country);

        // The country change moves every type's filter to AT and drops the Colour filter, so the
        // blue tray counts again.
        user.SetCountry(Countries.Austria);

        Assert.Equal("300", repository.GetFiltered<TrayConfig>().Single(t => t.Colour == "red").Width);
        Assert.Equal(2, repository.GetFiltered<TrayConfig>().Count());
        Assert.Equal("AT", repository.GetFiltered<PlateConfig>().Single().Country);
        Assert.Equal("", service.GetFilterValueForConfiguration<TrayConfig>("Colour"));
        Assert.Equal("AT", service.GetFilterValueForConfiguration<PlateConfig>("country"));
        // The event argument is the (property, value, type) tuple.
        Assert.Contains(("Country", "AT", typeof(PlateConfig)), added);

        service.Dispose();
        user.SetCountry(Countries.Germany);
        // After Dispose the user's country change no longer reaches the filters.
        Assert.Equal("AT", repository.GetFiltered<PlateConfig>().Single().Country);
    }
}
