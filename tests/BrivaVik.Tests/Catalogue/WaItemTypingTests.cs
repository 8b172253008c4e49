/*
 * Checks that RepositoryWA picks the item class from each row's Group value and fills that class
 * from the row's JSON. For each group, the JSON is generated from the matching "Properties" class,
 * with every value equal to its own key. The test then reads each property back and expects its
 * own name. A second theory checks that an unknown group or a JSON null makes the repository
 * constructor throw.
 */
using System.Text.Json;
using BrivaVik.Common.Entites.WA;
using BrivaVik.Common.Entites.WA.Item;
using BrivaVik.Common.ValueObjects;
using BrivaVik.Persistence;

namespace BrivaVik.Tests.Catalogue;

[Collection(HostCollection.Name)]
public class WaItemTypingTests
{
    public WaItemTypingTests() => TestHost.Use();

    /// <summary>
    /// Each WaGroups value is paired with the item class the repository must create for it.
    /// </summary>
    public static TheoryData<string, Type> Groups => new()
    {
        { WaGroups.SocketOutlet, typeof(SocketOutlet) },
        { WaGroups.USB, typeof(UsbOutlet) },
        { WaGroups.RJ, typeof(CommunicationOutlet) },
        { WaGroups.PhoneOnlyRocker, typeof(CommunicationOutletOnlyRocker) },
        { WaGroups.Antenna, typeof(AntennaOutlet) },
        { WaGroups.Dimmer, typeof(Dimmer) },
        { WaGroups.SwitchAndPushButton, typeof(SwitchAndPushButton) },
        { WaGroups.PushButton, typeof(PushButton) },
        { WaGroups.CableOutlet, typeof(CableOutlet) },
        { WaGroups.Sound, typeof(SoundOutlet) },
        { WaGroups.Thermostat, typeof(Thermostat) },
        { WaGroups.Detector, typeof(Detector) },
    };

    /// <summary>
    /// Each JSON member holds its own name, so every property the item unpacks shows where it came
    /// from.
    /// </summary>
    [Theory]
    [MemberData(nameof(Groups))]
    public void RepositoryTypesEachGroupAndUnpacksItsJsonProperties(string group, Type itemType)
    {
        // Each item class has a companion class named FullName + "Properties" in the same
        // assembly. The null-forgiving operator assumes it exists.
        var names = itemType.Assembly.GetType(itemType.FullName + "Properties")!
            .GetProperties().Select(p => p.Name).ToList();
        // For a class with Usage, this gives {"Usage":"Usage"}.
        var json = JsonSerializer.Serialize(names.ToDictionary(n => n, n => n));
        // Only the schema and one item are inserted, with no configuration or function rows, and
        // that is enough to type the item.
        using var catalogue = new TestCatalogue(TestCatalogue.WaSchema +
            "INSERT INTO WaItem VALUES ('I1', @group, 'W1', 'S1', 'F.rfa', 'F: x', @json, NULL, 'DE');", new { group, json });

        var item = new RepositoryWA(catalogue.Context<WaConfiguration>()).TryGetItem("I1");

        Assert.IsType(itemType, item);
        Assert.Equal((group, "DE", "F: x"), (item.Group, item.Country, item.Function));
        Assert.All(names, n => Assert.Equal(n, itemType.GetProperty(n)!.GetValue(item)));
    }

    [Theory]
    [InlineData("socket outlet", "{}", typeof(NotImplementedException))]
    [InlineData(WaGroups.Dimmer, "null", typeof(InvalidOperationException))]
    public void UnknownGroupsAndEmptyJsonStopTheLoad(string group, string json, Type exception)
    {
        using var catalogue = new TestCatalogue(TestCatalogue.WaSchema +
            "INSERT INTO WaItem VALUES ('I1', @group, 'W1', 'S1', 'F.rfa', 'F', @json, NULL, 'DE');", new { group, json });

        // The exception comes from the constructor, so items are loaded and typed when the
        // repository is built.
        Assert.Throws(exception, () => new RepositoryWA(catalogue.Context<WaConfiguration>()));
    }
}
