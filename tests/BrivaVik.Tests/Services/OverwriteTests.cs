/*
 * Tests OverwriteService in a ServicesStand transaction. Instances of an existing type are changed
 * to the type of a target configuration and item, and only the groups that fail are returned with
 * their error text. For plates, only the plate element among those passed is changed, to the item
 * of the chosen configuration.
 */
using Autodesk.Revit.DB;
using BrivaVik.Common.Entites.Plate;
using BrivaVik.Common.Entites.WA;
using BrivaVik.Common.Entites.WA.Item;
using BrivaVik.Common.Schemas;
using BrivaVik.Common.ValueObjects;
using BrivaVik.Persistence;
using BrivaVik.Services;

namespace BrivaVik.Tests.Services;

[Collection(HostCollection.Name)]
public class OverwriteTests : IDisposable
{
    private readonly ServicesStand _stand = new();

    public void Dispose() => _stand.Dispose();

    [Fact]
    public async Task OverwriteSwapsTheTypeOfEveryInstanceOfAGroupAndReturnsOnlyTheFailedGroups()
    {
        var repository = _stand.Get<RepositoryWA>();
        var old = _stand.AddType("BV_SocketOutlet", "old", ServicesStand.Schema("S1"));
        var instances = new[] { _stand.AddInstance(old, XYZ.Zero), _stand.AddInstance(old, XYZ.BasisX) };
        var target = repository.GetByCode("W2");
        // Both groups share the same two instances; the second has no target item, so it can only
        // fail.
        var swapped = new OverwriteGroup<WaConfiguration, BaseItem>(target, repository.TryGetItem("S3"), instances, []);
        var withoutItem = new OverwriteGroup<WaConfiguration, BaseItem>(target, null, instances, []);

        var failed = await _stand.InTransaction(() => _stand.Get<OverwriteService<WaConfiguration, BaseItem>>().Overwrite([swapped, withoutItem]));

        // Only the group without an item comes back, and the other group's swap still takes
        // effect.
        var (group, error) = Assert.Single(failed);
        Assert.Same(withoutItem, group);
        Assert.Equal("No target item selected for the overwrite candidate group.", error);
        Assert.All(instances, i => Assert.Equal(target.GetSymbolName(repository.TryGetItem("S3")), i.Symbol.Name));
        // The new type is active after the swap.
        Assert.True(instances[0].Symbol.IsActive);
    }

    [Fact]
    public async Task OverwritePlatesTakesTheItemWithTheSameFunctionFromTheChosenConfigurations()
    {
        var repository = _stand.Get<RepositoryPlates>();
        var plateType = _stand.AddType("BV_Plate_Horizontal", "old plate",
            new BrivaVikItemSchema { ItemCode = "PH1", Category = WaCategory.Plate, RevitFamilyName = "BV_Plate_Horizontal.rfa" });
        var plate = _stand.AddInstance(plateType, XYZ.Zero);
        var socket = _stand.AddInstance(_stand.AddType("BV_SocketOutlet", "socket", ServicesStand.Schema("S1")), XYZ.BasisX);

        var results = await _stand.InTransaction(() => _stand.Get<OverwriteService<PlateConfiguration, PlateItem>>()
            .OverwritePlates([plate, socket], [repository.GetByCode("P2")], []));

        // The socket is left out of the results; the plate is listed with a null error and now
        // uses the type for P2 and item PH2.
        Assert.Equal([(plate, (string)null)], results.Select(r => (r.Element, r.Error)));
        Assert.Equal(repository.GetByCode("P2").GetSymbolName(repository.TryGetItem("PH2")), plate.Symbol.Name);
    }
}
