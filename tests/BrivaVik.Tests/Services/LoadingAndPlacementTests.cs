/*
 * Tests the configuration loading service and the placement service through ServicesStand, which
 * resolves services, runs work in a transaction and lists instances. Load looks up the item by
 * code and loads its family type in a transaction with a Colour=White filter. The tests check the
 * schema stored on each type, that an existing type is reused, the naming of duplicated types and
 * the placement height.
 */
using Autodesk.Revit.DB;
using BrivaVik.Common.Entites.WA;
using BrivaVik.Common.Entites.WA.Item;
using BrivaVik.Common.Models;
using BrivaVik.Common.Schemas;
using BrivaVik.Common.ValueObjects;
using BrivaVik.Features.Placement;
using BrivaVik.Features.WaFunctions;
using BrivaVik.Persistence;
using FennoLio.Abstractions;
using FennoLio.Core.Configurators.Filtering.Models;
using FennoLio.Core.User;
using Nice3point.Revit.Extensions;

namespace BrivaVik.Tests.Services;

[Collection(HostCollection.Name)]
public class LoadingAndPlacementTests : IDisposable
{
    private readonly ServicesStand _stand = new();

    public void Dispose() => _stand.Dispose();

    private Task<ElementType> Load(string itemCode, string symbolName)
    {
        var item = _stand.Get<RepositoryWA>().TryGetItem(itemCode);
        return _stand.InTransaction(() => _stand.Get<IConfigurationLoadingService>()
            .LoadAsync(item, symbolName, WaCategory.WiringAccessory, [new ConfiguratorFilter("Colour", "White")]));
    }

    [Fact]
    public async Task LoadAsyncLoadsTheFamilyThenReusesTheTypeOrDuplicatesItUnderTheNextFreeName()
    {
        var storage = _stand.Get<IRevitJsonStorage<BrivaVikItemSchema>>();

        // The first load brings in the BV_SocketOutlet family and stores a schema on the type with
        // the item code, category, family file name and filters.
        var loaded = (FamilySymbol)await Load("S1", "Socket A");
        var schema = storage.Load(loaded);
        Assert.Equal(("BV_SocketOutlet", "Socket A"), (loaded.FamilyName, loaded.Name));
        Assert.Equal(("S1", WaCategory.WiringAccessory, "BV_SocketOutlet.rfa"), (schema.ItemCode, schema.Category, schema.RevitFamilyName));
        Assert.Equal(("Colour", "White"), (schema.Filters.Single().PropertyName, schema.Filters.Single().Value));

        // A code differing only in case, with another symbol name, returns the same type object.
        Assert.Same(loaded, await Load("s1", "Other name"));

        // The real family carries the two shared type parameters; the placeholder file does not.
        _ = new Parameter(loaded, "ShortCode", StorageType.String, guid: new Guid(Application.ShortCodeParamGuid));
        _ = new Parameter(loaded, "Country", StorageType.String, guid: new Guid(Application.CountryParamGuid));
        // "Socket A 1" is already taken, so the duplicate for S2 becomes "Socket A 2". It gets
        // S2's short code and country, while S1's type keeps its own schema.
        _ = new FamilySymbol(loaded.Family, "Socket A 1");
        var duplicate = (FamilySymbol)await Load("S2", "Socket A");

        Assert.Equal(("BV_SocketOutlet", "Socket A 2"), (duplicate.FamilyName, duplicate.Name));
        Assert.Equal("S2", storage.Load(duplicate).ItemCode);
        Assert.Equal(("SC2", "DE"), (duplicate.FindParameter(new Guid(Application.ShortCodeParamGuid)).AsString(),
            duplicate.FindParameter(new Guid(Application.CountryParamGuid)).AsString()));
        Assert.Equal("S1", storage.Load(loaded).ItemCode);
    }

    [Fact]
    public async Task LoadAsyncThrowsForAMissingFamilyFile()
    {
        var error = await Assert.ThrowsAsync<FileNotFoundException>(() => Load("M1", "Missing"));
        // The error message ends with the expected path under Resources/Families.
        Assert.EndsWith(Path.Combine("Resources", "Families", "BV_Missing.rfa"), error.Message);
    }

    [Fact]
    public async Task PlacementPutsOneInstanceOfTheItemsTypeAtTheUsersElevation()
    {
        // The elevation preference is set in millimetres.
        _stand.Get<IUserService<UserPreferences>>().SavePreference(nameof(UserPreferences.WaPlacementElevation), 600);
        var configuration = _stand.Get<RepositoryWA>().GetByCode("W1");

        await _stand.Get<PlacementService<WaConfiguration, BaseItem>>()
            .PlaceAsync(_stand.UiDocument, configuration, "double SOCKET", [new ConfiguratorFilter("Colour", "White")]);

        var instance = Assert.Single(_stand.Instances());
        Assert.Equal(configuration.GetSymbolName(_stand.Get<RepositoryWA>().TryGetItem("S2")), instance.Symbol.Name);
        Assert.Equal("S2", _stand.Get<IRevitJsonStorage<BrivaVikItemSchema>>().Load(instance.Symbol).ItemCode);
        // The height is 10 plus 600 mm in feet, about 11.9685.
        Assert.Equal(10 + 600.0.FromMillimeters(), ((LocationPoint)instance.Location).Point.Z, 9);
        // Placing "Dimmer" with no filters throws InvalidOperationException.
        await Assert.ThrowsAsync<InvalidOperationException>(() => _stand.Get<PlacementService<WaConfiguration, BaseItem>>()
            .PlaceAsync(_stand.UiDocument, configuration, "Dimmer", []));
    }
}
