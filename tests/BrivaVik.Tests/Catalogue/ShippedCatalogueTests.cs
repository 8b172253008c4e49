/*
 * Opens the catalogue databases copied into the test output's Resources folder and checks that
 * they load through the real repositories. The WA test checks that every item has every property
 * of its group's JSON class filled. Each item's country must match its configuration, its function
 * must have a large image, and its family file must exist. The plate test checks that both
 * double-socket variants are present, that every item names a known plate type, and that the plate
 * types cover the three layouts counted below.
 */
using BrivaVik.Common.Entites.Plate;
using BrivaVik.Common.Entites.WA;
using BrivaVik.Persistence;
using FennoLio.Core.Common;
using FennoLio.Core.Common.ValueObjects;

namespace BrivaVik.Tests.Catalogue;

/// <summary>
/// Opens Resources/hg_wa.db and hg_plates.db as shipped beside the add-in, with connection
/// strings written as Host writes them.
/// </summary>
[Collection(HostCollection.Name)]
public class ShippedCatalogueTests
{
    /// <summary>
    /// Resolved against the test binaries' folder, so the databases and Families folder must be
    /// copied to the output.
    /// </summary>
    private static readonly string s_resources = Path.Combine(AppContext.BaseDirectory, "Resources");

    public ShippedCatalogueTests() => TestHost.Use();

    private static Context<T> Open<T>(string file) where T : class
    {
        var path = Path.Combine(s_resources, file);
        // The path is the failure message, so a missing database names itself instead of failing
        // later inside SQLite.
        Assert.True(File.Exists(path), path);
        return new Context<T>($"Data Source=\"{path}\"");
    }

    [Fact]
    public void WaCatalogueLoadsEveryItemTypedAndConsistent()
    {
        var repository = new RepositoryWA(Open<WaConfiguration>("hg_wa.db"));

        // At least two countries are needed so country filtering has something to separate.
        Assert.True(repository.Configurations.Select(c => c.Country).Distinct().Count() >= 2);
        Assert.Contains(repository.Configurations, c => c.Country == Countries.Germany.Code);
        Assert.All(repository.Items, item =>
        {
            // Every member of the group's JSON class is filled, so the JSON keys match its names.
            var properties = item.GetType().Assembly.GetType(item.GetType().FullName + "Properties")!.GetProperties();
            Assert.All(properties, p => Assert.NotNull(item.GetType().GetProperty(p.Name)!.GetValue(item)));
            // GetByCode throws for an unknown code, so an item pointing at a missing configuration
            // also fails here.
            Assert.Equal(repository.GetByCode(item.ConfigurationCode).Country, item.Country);
            Assert.Contains(repository.Functions, f => f.Name == item.Function && f.LargeImage.Length > 0);
            Assert.True(File.Exists(Path.Combine(s_resources, "Families", item.RevitFamilyName)), item.RevitFamilyName);
        });
        // More than one concrete item type proves the groups are being mapped, not all falling to
        // one type.
        Assert.True(repository.Items.Select(i => i.GetType()).Distinct().Count() > 1);
    }

    [Fact]
    public void PlateCatalogueOffersEveryPlateTypeKind()
    {
        var repository = new RepositoryPlates(Open<PlateConfiguration>("hg_plates.db"));

        Assert.True(repository.Configurations.Select(c => c.Country).Distinct().Count() >= 2);
        Assert.Contains(repository.Configurations, c => c.DoubleSocket == "true");
        Assert.Contains(repository.Configurations, c => c.DoubleSocket == "false");
        Assert.All(repository.Items, item =>
        {
            Assert.Contains(repository.PlateTypes, t => t.Name == item.Function);
            Assert.True(File.Exists(Path.Combine(s_resources, "Families", item.RevitFamilyName)), item.RevitFamilyName);
        });
        // Items per plate as WiringAccessoryGroup counts them: Modules/2 horizontally, RowsCount vertically.
        var kinds = repository.PlateTypes.Select(t => (t.OrientationEnum, t.OrientationEnum == Orientation.Horizontal ? t.Modules / 2 : t.RowsCount));
        // The expected layouts are single horizontal, two vertical and two horizontal, counted as
        // (orientation, items per plate).
        Assert.Contains((Orientation.Horizontal, 1), kinds);
        Assert.Contains((Orientation.Vertical, 2), kinds);
        Assert.Contains((Orientation.Horizontal, 2), kinds);
    }
}
