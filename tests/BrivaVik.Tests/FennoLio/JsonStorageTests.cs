/*
 * Checks JSON storage on Revit elements through a schema that is registered with the service
 * collection. The builder configures the schema's GUID, name, vendor and access levels, and the
 * built provider then supplies IRevitJsonStorage. The test saves data on two family types, loads
 * it back, checks the registered schema, and resets one type, which leaves the other untouched.
 * Loading before any save and resetting an empty element are also exercised.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using FennoLio.Abstractions;
using FennoLio.Core.Configurators.Filtering.Models;
using FennoLio.DI.Extensions;
using FennoLio.Services.RevitExtensibleStorage;
using Microsoft.Extensions.DependencyInjection;
using AccessLevel = FennoLio.Services.RevitExtensibleStorage.AccessLevel;

namespace BrivaVik.Tests.FennoLioTests;

public class JsonStorageTests
{
    public class ItemData
    {
        public string Code { get; set; }
        public List<ConfiguratorFilter> Filters { get; set; } = new();
    }

    [Fact]
    public void JsonIsSavedLoadedAndResetOnAnElementThroughARegisteredSchema()
    {
        // A new GUID per run keeps the schema from clashing with one registered before.
        var guid = Guid.NewGuid();
        var services = new ServiceCollection().AddJson();
        services.CreateExtensibleStorageBuilder()
            .ConfigureJsonStorage<ItemData>(o =>
            {
                o.ReadAccessLevel = AccessLevel.Public;
                o.WriteAccessLevel = AccessLevel.Vendor;
                o.SchemaGuid = guid;
                o.SchemaName = "ItemData";
                o.VendorId = "com.test";
            })
            .Build();
        var storage = services.BuildServiceProvider().GetRequiredService<IRevitJsonStorage<ItemData>>();
        var doc = new Document();
        var type = new FamilySymbol(new Family(doc, "Socket"), "A");
        var other = new FamilySymbol(type.Family, "B");

        // Loading from an element with nothing saved gives null, and resetting it does not throw.
        Assert.Null(storage.Load(type));
        storage.Reset(type);

        storage.Save(type, new ItemData { Code = "WA-1", Filters = [new ConfiguratorFilter("Colour", "red")] });
        storage.Save(other, new ItemData { Code = "WA-2" });
        var loaded = storage.Load(type);

        Assert.Equal("WA-1", loaded.Code);
        Assert.Equal(("Colour", "red"), (loaded.Filters[0].PropertyName, loaded.Filters[0].Value));
        var schema = Schema.Lookup(guid);
        // Schema.Lookup finds the schema by its GUID with the configured name, vendor and write
        // access.
        Assert.Equal(("ItemData", "com.test", Autodesk.Revit.DB.ExtensibleStorage.AccessLevel.Vendor),
            (schema.SchemaName, schema.VendorId, schema.WriteAccessLevel));

        storage.Reset(type);
        Assert.Null(storage.Load(type));
        // Resetting one type leaves the data saved on the other.
        Assert.Equal("WA-2", storage.Load(other).Code);
    }
}
