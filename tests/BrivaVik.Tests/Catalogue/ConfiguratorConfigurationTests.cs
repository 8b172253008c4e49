/*
 * Checks how the configurator configuration for plates and WA is built from the catalogue classes.
 * The plate test adds rows to the sample catalogue and registers one repository in the test host
 * under both its own type and the repository interface. It then asks the factory for the
 * configuration and compares its build definitions with the catalogue's ranges and with the
 * properties that PlateConfiguration really has. The WA test builds the "Classic" definition and
 * checks its selectors against WaConfiguration.
 */
using BrivaVik.Common.Entites.Plate;
using BrivaVik.Common.Entites.WA;
using BrivaVik.Common.Factories;
using BrivaVik.Persistence;
using FennoLio.Core.Configurators.Common.Enums;
using FennoLio.Core.Configurators.Repository;
using Microsoft.Extensions.DependencyInjection;

namespace BrivaVik.Tests.Catalogue;

[Collection(HostCollection.Name)]
public class ConfiguratorConfigurationTests
{
    [Fact]
    public void BuildDefinitionsFollowTheRangesOfTheRegisteredCatalogue()
    {
        // P1 and P2 in the sample are both "Classic", so the extra rows add the range "Edge" (P3)
        // and a blank range (P4).
        using var catalogue = new TestCatalogue(TestCatalogue.PlatesSample +
            "INSERT INTO PlateConfiguration (Code, Range, Country) VALUES (@edgeCode, @edge, @country), (@blankCode, @blank, @country);",
            new { edgeCode = "P3", edge = "Edge", blankCode = "P4", blank = "", country = "FR" });
        // The interface is forwarded to the same singleton, so whatever resolves either type gets
        // the one repository that reads this catalogue.
        TestHost.Use(services => services
            .AddSingleton(new RepositoryPlates(catalogue.Context<PlateConfiguration>()))
            .AddSingleton<IConfiguratorRepository<PlateConfiguration>>(s => s.GetRequiredService<RepositoryPlates>()));
        var configuration = ConfiguratorConfigurationFactory.Create<PlateConfiguration>();

        var definitions = configuration.GetBuildDefinitions();

        Assert.Equal("Range", configuration.GetKeyPropertyName());
        // Two Classic rows give a single "Classic" definition, and the blank range from P4 gives
        // none.
        Assert.Equal(["Classic", "Edge"], definitions.Select(d => d.KeyValue));
        Assert.Same(definitions[1], configuration.GetBuildDefinition("Edge"));
        var plate = new RepositoryPlates(catalogue.Context<PlateConfiguration>()).GetByCode("P1");
        Assert.All(definitions, d =>
        {
            Assert.Equal("Range", Assert.Single(d.Properties, p => p.IsKeyProperty).Name);
            Assert.All(d.Properties, p => Assert.Equal(ControlType.ComboBox, p.Control.Type));
            // GetPropertyValue is called on a loaded plate for each property name, so every
            // offered property must exist on PlateConfiguration.
            Assert.All(d.Properties, p => plate.GetPropertyValue(p.Name));
        });
        Assert.DoesNotContain(definitions[0].Properties, p => p.Name is "Code" or "Country");
    }

    [Fact]
    public void WaSelectorsAreWaConfigurationProperties()
    {
        var definition = ConfiguratorConfigurationFactory.Create<WaConfiguration>().GetBuildDefinition("Classic");

        Assert.Equal("Range", Assert.Single(definition.Properties, p => p.IsKeyProperty).Name);
        // Each selector name must resolve on a fresh WaConfiguration.
        Assert.All(definition.Properties, p => new WaConfiguration().GetPropertyValue(p.Name));
        Assert.DoesNotContain(definition.Properties, p => p.Name is "Code" or "Country");
    }
}
