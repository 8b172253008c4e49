/*
 * Reads the temporary sample catalogues through RepositoryWA and RepositoryPlates and checks what
 * each repository turns the rows into. WA items are typed by their Group column and filled from
 * their JSON Properties column. Functions and plate types keep their image blobs. Lookups by code
 * ignore case, give null for unknown codes in the Try forms and throw ArgumentException in the
 * others. Symbol names join a configuration's values with its item's function.
 */
using BrivaVik.Common.Dtos;
using BrivaVik.Common.Entites.Plate;
using BrivaVik.Common.Entites.WA;
using BrivaVik.Common.Entites.WA.Item;
using BrivaVik.Common.Mappings;
using BrivaVik.Common.Schemas;
using BrivaVik.Persistence;
using FennoLio.Core.Common.ValueObjects;
using FennoLio.Core.Configurators.Repository;

namespace BrivaVik.Tests.Catalogue;

[Collection(HostCollection.Name)]
public class RepositoryTests
{
    public RepositoryTests() => TestHost.Use();

    [Fact]
    public void RepositoriesReadTheCatalogue()
    {
        using var wa = new TestCatalogue(TestCatalogue.WaSample);
        using var plates = new TestCatalogue(TestCatalogue.PlatesSample);

        IConfiguratorRepository<WaConfiguration> waRepository = new RepositoryWA(wa.Context<WaConfiguration>());
        var plateRepository = new RepositoryPlates(plates.Context<PlateConfiguration>());

        // Configurations come back in insertion order, W1 then W2.
        Assert.Equal(["W1", "W2"], waRepository.Configurations.Select(c => c.Code));
        Assert.Equal("FR", waRepository.Configurations.Last().Country);
        // The Group value 'Thermostat' selects the Thermostat type, and Usage comes from the
        // item's JSON '{"Usage": "Floor"}'.
        var thermostat = Assert.IsType<Thermostat>(((RepositoryWA)waRepository).TryGetItem("I1"));
        Assert.Equal(("DE", "Floor"), (thermostat.Country, thermostat.Usage));
        // The blob x'03' reads back as the single byte 3.
        Assert.Equal(new byte[] { 3 }, thermostat.Image);
        var function = Assert.Single(((RepositoryWA)waRepository).Functions);
        Assert.Equal("Controls", function.Group);
        Assert.Equal(new byte[] { 2, 2 }, function.LargeImage);

        var configuration = plateRepository.GetByCode("P2");
        // The P2 row stores 71, 1, 80 and 'true'. Module and Size read back as doubles, while
        // DoubleSocket stays the string "true".
        Assert.Equal((71, 1.0, 80.0, "true"), (configuration.CenterToCenterDistance, configuration.Module, configuration.Size, configuration.DoubleSocket));
        Assert.Equal(["2-gang vertical", "2-gang horizontal"], plateRepository.PlateTypes.Select(t => t.Name));
        // The Orientation column holds 0 for the vertical type and 1 for the horizontal one.
        Assert.Equal([Orientation.Vertical, Orientation.Horizontal], plateRepository.PlateTypes.Select(t => t.OrientationEnum));
        Assert.Equal(new byte[] { 2, 2 }, plateRepository.PlateTypes.First().LargeImage);
        // A plate item's Function is the name of its plate type.
        Assert.Equal("2-gang horizontal", plateRepository.TryGetItem("PI2").Function);
    }

    [Fact]
    public void LookupsFindKnownCodesIgnoringCaseAndGiveNullOrThrowForUnknownOnes()
    {
        using var catalogue = new TestCatalogue(TestCatalogue.WaSample);
        RepositoryBase<WaConfiguration, BaseItem> repository = new RepositoryWA(catalogue.Context<WaConfiguration>());

        Assert.Equal("I2", repository.TryGetItem("i2").ItemCode);
        Assert.Equal("I1", repository.TryGetItem(new BrivaVikItemSchema { ItemCode = "I1" }).ItemCode);
        Assert.Equal("W2", repository.TryGetByCode("w2").Code);
        Assert.Equal("W1", repository.GetByCode("W1").Code);
        // W1's DTO and ("w1", "de") count as one set entry, so ConfigurationDto equality ignores
        // case.
        Assert.Single(new HashSet<ConfigurationDto> { repository.GetByCode("W1").ToDto(), new("w1", "de") });
        // W2 owns only I2, so items are matched by ConfigurationCode.
        Assert.Equal(["I2"], repository.TryGetItems([repository.GetByCode("W2")]).Select(i => i.ItemCode));
        Assert.Equal("I1", new ConfiguratorItemDto("I1", "W1", "f", "t", null).FromDto(repository).ItemCode);

        Assert.Null(repository.TryGetItem("X"));
        Assert.Null(repository.TryGetItem((string)null));
        Assert.Null(repository.TryGetItem(new BrivaVikItemSchema { ItemCode = "X" }));
        Assert.Null(repository.TryGetByCode("X"));
        Assert.Empty(repository.TryGetItems([new WaConfiguration { Code = "X" }]));
        Assert.Throws<ArgumentException>(() => repository.GetByCode("X"));
        // An unknown item code in the DTO makes FromDto throw rather than return null.
        Assert.Throws<ArgumentException>(() => new ConfiguratorItemDto("X", "W1", "f", "t", null).FromDto(repository));
    }

    [Fact]
    public void ConfigurationsNameTheTypeOfTheirItems()
    {
        using var wa = new TestCatalogue(TestCatalogue.WaSample);
        using var plates = new TestCatalogue(TestCatalogue.PlatesSample);
        var waRepository = new RepositoryWA(wa.Context<WaConfiguration>());
        var plateRepository = new RepositoryPlates(plates.Context<PlateConfiguration>());

        // The WA name is country, category, range, mounting mode, material, colour, RAL number and
        // finish, then the function with its colon turned into "-", then each JSON property as
        // Name(Value).
        Assert.Equal("DE_Standard_Classic_Flush_PC_White_9010_Glossy_Thermostat- floor_Usage(Floor)",
            waRepository.GetByCode("W1").GetSymbolName(waRepository.TryGetItem("I1")));
        // The plate name pairs a label with each column value, and the Stack column appears as
        // "Monoblock". Doubles print without decimals ("71", "1", "80"), and the function comes
        // last.
        Assert.Equal("Country_DE_Category_Standard_Range_Classic_Mounting mode_Flush_Material_PC_Material quality_Std" +
            "_Colour_White_Ral number_9010_Center to center distance_71_Module_1_Monoblock_No_Shape_Square_Led_No" +
            "_Label_No_Double socket_false_Size_80_Surface finish_Glossy_Function_2-gang vertical",
            plateRepository.GetByCode("P1").GetSymbolName(plateRepository.TryGetItem("PI1")));
    }
}
