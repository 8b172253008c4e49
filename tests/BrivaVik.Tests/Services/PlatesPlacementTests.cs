/*
 * Runs the plate placement service end to end on a stand of Revit elements. Each test adds
 * instances of one item code, selects them with an unrelated instance, and runs placement with
 * plate configurations looked up by code. It then checks the plates placed and the errors
 * reported. The stand is disposed after each test, and tests in the Host collection run one at a
 * time.
 */
using Autodesk.Revit.DB;
using BrivaVik.Common.Entites.Plate;
using BrivaVik.Common.ValueObjects;
using BrivaVik.Features.Plates;
using BrivaVik.Features.Reporting;
using BrivaVik.Persistence;
using FennoLio.Extensions;
using Nice3point.Revit.Extensions;

namespace BrivaVik.Tests.Services;

[Collection(HostCollection.Name)]
public class PlatesPlacementTests : IDisposable
{
    /// <summary>
    /// Not readonly because one test swaps in a stand built on the shipped plate catalogue.
    /// </summary>
    private ServicesStand _stand = new();

    public void Dispose() => _stand.Dispose();

    /// <summary>
    /// Selects one instance of the item at each point and places plates from the configurations.
    /// </summary>
    private async Task<IList<FamilyInstance>> Place(string itemCode, XYZ[] points, params string[] configurations)
    {
        var type = _stand.AddType("BV_SocketOutlet", itemCode, ServicesStand.Schema(itemCode));
        var items = points.Select(p => _stand.AddInstance(type, p)).ToList();
        // An instance of another family joins the selection, so the selection holds more than the
        // items. The later checks on groups and error element ids expect only the items.
        var other = _stand.AddInstance(_stand.AddType("Other", "Other"), XYZ.Zero);
        _stand.UiDocument.Selection.SetElementIds(items.Select(i => i.Id).Append(other.Id).ToList());
        var repository = _stand.Get<RepositoryPlates>();

        await _stand.Get<PlatesPlacementService>().PlacePlatesAsync(_stand.UiDocument,
            configurations.Select(repository.GetByCode).ToList(), []);

        // Every run, including ones that report errors, must flush the reporter exactly once.
        Assert.Equal(1, _stand.Reporter.Flushes);
        return items;
    }

    [Fact]
    public async Task TwoNeighbouringSimpleSocketsSideBySideGetOneHorizontalPlateOnAPlacementFaceThatIsThenDeleted()
    {
        var items = await Place("S1", [new XYZ(1, 2, 3), new XYZ(1.2, 2, 3)], "P2", "P1");

        Assert.Empty(_stand.Reporter.Errors);
        var plate = Assert.Single(_stand.Instances(), i => i.Symbol.FamilyName == "BV_Plate_Horizontal");
        // The expected symbol name comes from the same repository call, using configuration P1 and
        // plate item PH1, although P2 is listed first.
        Assert.Equal(_stand.Get<RepositoryPlates>().GetByCode("P1").GetSymbolName(_stand.Get<RepositoryPlates>().TryGetItem("PH1")), plate.Symbol.Name);
        Assert.True(new XYZ(1.1, 2, 3).IsAlmostEqualTo(((LocationPoint)plate.Location).Point));
        // The items are spread to the plate's 71 mm centre-to-centre distance around their centre.
        Assert.Equal(71.0.FromMillimeters(), items[0].GetLocationPoint().DistanceTo(items[1].GetLocationPoint()), 9);
        // The plate is hosted on a DirectShape placement face. After the run that face must be
        // deleted, and no DirectShape may be left in the document.
        var face = Assert.IsType<DirectShape>(plate.Host);
        Assert.False(face.IsValidObject);
        Assert.Empty(new FilteredElementCollector(_stand.Document).OfClass(typeof(DirectShape)));
    }

    [Fact]
    public async Task OnTheShippedCatalogueALoneSocketGetsA1GangPlateAndAPairA2GangPlate()
    {
        // The default stand is disposed here because the field is overwritten; Dispose at the end
        // then releases the new stand.
        _stand.Dispose();
        _stand = new ServicesStand(shippedPlates: true);

        // The sockets at x = 0 and 0.2 form a pair, while the one at x = 10 stands alone. That
        // makes one plate per group.
        await Place("S1", [XYZ.Zero, new XYZ(0.2, 0, 0), new XYZ(10, 0, 0)], "PL-DE-01");

        Assert.Empty(_stand.Reporter.Errors);
        var repository = _stand.Get<RepositoryPlates>();
        var expected = new[] { "PL-DE-01-01", "PL-DE-01-02" }.Select(code => repository.GetByCode("PL-DE-01").GetSymbolName(repository.TryGetItem(code)));
        // Both name lists are sorted, so the order of placement does not matter.
        Assert.Equal(expected.Order(), _stand.Instances().Where(i => i.Symbol.FamilyName.StartsWith("BV_Plate")).Select(i => i.Symbol.Name).Order());
    }

    /// <summary>
    /// Each row places two items of one code, offset by (dx, dy), with configuration P1. It expects
    /// one error for the pair and no plate.
    /// </summary>
    [Theory]
    [InlineData("S1", 0, 0.2, "P1", OperationErrorCode.GroupNoMatchingPlateType)] // vertical pair, P1 has no vertical plate
    [InlineData("S2", 0.2, 0, "P1", OperationErrorCode.DoublePlateRequired)]
    [InlineData("S4", 0.2, 0, "P1", OperationErrorCode.ItemNotMatchingConfiguration)] // Aqua items, Classic plates
    public async Task AGroupWithoutAFittingPlateIsReportedWithItsItems(string itemCode, double dx, double dy, string configuration, OperationErrorCode code)
    {
        var items = await Place(itemCode, [XYZ.Zero, new XYZ(dx, dy, 0)], configuration);

        var error = Assert.Single(_stand.Reporter.Errors);
        Assert.Equal(code, error.Code);
        Assert.Equal(items.Select(i => i.Id), error.ElementIds);
        // GroupItems has one entry per item, each carrying the row's item code as MarketReference.
        Assert.Equal([itemCode, itemCode], error.GroupItems!.Select(i => i.MarketReference));
        Assert.DoesNotContain(_stand.Instances(), i => i.Symbol.FamilyName.StartsWith("BV_Plate"));
    }

    [Fact]
    public async Task AnItemMissingFromTheCatalogueIsReportedWithItsCode()
    {
        await Place("GONE", [XYZ.Zero], "P1");

        var error = Assert.Single(_stand.Reporter.Errors);
        // The missing code is carried in the error metadata under the ItemCode key.
        Assert.Equal((OperationErrorCode.ItemNotFoundInDatabase, "GONE"), (error.Code, error.Metadata![OperationError.MetaKeys.ItemCode]));
    }
}
