using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using BrivaVik.Common.Entites.Plate;
using BrivaVik.Common.Entites.WA;
using BrivaVik.Common.Abstractions;
using BrivaVik.Common.Models;
using BrivaVik.Common.Schemas;
using BrivaVik.Common.ValueObjects;
using BrivaVik.Features.Plates;
using BrivaVik.Features.Reporting;
using BrivaVik.Features.WaFunctions;
using BrivaVik.Infrastructure.ContainerExtensions;
using BrivaVik.Persistence;
using BrivaVik.Tests.Catalogue;
using BrivaVik.Tests.FennoLioTests;
using FennoLio.Abstractions;
using FennoLio.Core.Common;
using FennoLio.Core.Common.Abstractions;
using FennoLio.DI.Extensions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Nice3point.Revit.Toolkit;

namespace BrivaVik.Tests.Services;

/// <summary>
/// A stand-in project open in the UI, with the add-in's services registered as Host registers
/// them (without the views), over a test-built catalogue and a settings folder in temp. Only the
/// reporter is a recording one, because OperationReporter.Flush opens a window.
/// </summary>
internal sealed class ServicesStand : IDisposable
{
    /// <summary>
    /// Range Classic: a simple and a double socket outlet; range Aqua: one simple socket outlet.
    /// </summary>
    public const string Wa = """
        INSERT INTO WaConfiguration VALUES ('W1', 'Classic', 'Standard', 'Flush', 'PC', 'White', '9010', 'Glossy', 'DE'),
            ('W2', 'Classic', 'Standard', 'Flush', 'PC', 'Black', '9005', 'Matt', 'DE'),
            ('W3', 'Aqua', 'Splash', 'Surface', 'PC', 'Grey', '7035', 'Matt', 'DE');
        INSERT INTO WaItem VALUES ('S1', 'Socket outlet', 'W1', 'SC1', 'BV_SocketOutlet.rfa', 'Socket', '{"NumberOfUnits": "Simple socket"}', NULL, 'DE'),
            ('S2', 'Socket outlet', 'W1', 'SC2', 'BV_SocketOutlet.rfa', 'Double socket', '{"NumberOfUnits": "Double socket"}', NULL, 'DE'),
            ('S3', 'Socket outlet', 'W2', 'SC3', 'BV_SocketOutlet.rfa', 'Socket', '{"NumberOfUnits": "Simple socket"}', NULL, 'DE'),
            ('S4', 'Socket outlet', 'W3', 'SC4', 'BV_SocketOutlet.rfa', 'Socket', '{"NumberOfUnits": "Simple socket"}', NULL, 'DE'),
            ('M1', 'Socket outlet', 'W1', 'SCM', 'BV_Missing.rfa', 'Missing', '{"NumberOfUnits": "Simple socket"}', NULL, 'DE');
        """;

    /// <summary>
    /// Classic plates: P1 single and P2 double, each with a horizontal and a vertical 2-gang plate.
    /// </summary>
    public const string Plates = """
        INSERT INTO PlateConfiguration VALUES
            ('P1', 'Classic', 'Standard', 'Flush', 'White', 'PC', 'Std', '9010', 71, 1, 'No', 'Square', 'No', 'No', 'false', 80, 'Glossy', 'DE'),
            ('P2', 'Classic', 'Standard', 'Flush', 'Black', 'PC', 'Std', '9005', 71, 1, 'No', 'Square', 'No', 'No', 'true', 80, 'Matt', 'DE');
        INSERT INTO PlateType VALUES ('2-gang horizontal', 1, 1, 4, NULL, NULL), ('2-gang vertical', 0, 2, 2, NULL, NULL);
        INSERT INTO PlateItem VALUES ('PH1', 'P1', 'BV_Plate_Horizontal.rfa', 'PS1', '2-gang horizontal', NULL),
            ('PV2', 'P2', 'BV_Plate_Vertical.rfa', 'PS3', '2-gang vertical', NULL),
            ('PH2', 'P2', 'BV_Plate_Horizontal.rfa', 'PS2', '2-gang horizontal', NULL);
        """;

    /// <summary>
    /// Each catalogue is created from its schema followed by the matching insert script, so the
    /// rows above are all it holds.
    /// </summary>
    private readonly TestCatalogue _wa = new(TestCatalogue.WaSchema + Wa);
    private readonly TestCatalogue _plates = new(TestCatalogue.PlatesSchema + Plates);
    /// <summary>
    /// The "N" format gives 32 hex digits without hyphens, so each stand gets its own settings
    /// folder and parallel stands never share one.
    /// </summary>
    private readonly string _settings = Path.Combine(Path.GetTempPath(), $"brivavik-settings-{Guid.NewGuid():N}");

    /// <param name="shippedPlates">Plates from Resources/hg_plates.db as shipped, instead of <see cref="Plates"/>.</param>
    public ServicesStand(bool shippedPlates = false)
    {
        // The shipped database is read from the test output folder; the path is quoted in the
        // connection string so spaces in it do not split it.
        var plates = shippedPlates
            ? new Context<PlateConfiguration>($"Data Source=\"{AppContext.BaseDirectory}/Resources/hg_plates.db\"")
            : _plates.Context<PlateConfiguration>();
        Document = new Document();
        Level = Level.Create(Document, 10);
        // Context is process-wide, so a new stand replaces the UI application of any earlier one;
        // UiDocument is then read back from it.
        Context.UiApplication = new UIApplication(Document);
        UiDocument = Context.ActiveUiDocument!;
        Host = TestHost.Use(services =>
        {
            services.AddSingleton<IContext<WaConfiguration>>(_wa.Context<WaConfiguration>());
            services.AddSingleton<IContext<PlateConfiguration>>(plates);
            // User preferences are written under the temp folder named by _settings, which Dispose
            // deletes.
            services.AddUserWithAppData<UserPreferences>(Application.Name, Countries.GetByCode("DE"), c => c.ApplicationName = _settings);
            services.AddPlates();
            services.AddWaConfigurator();
            services.AddExtensibleStorage();
            services.AddSingleton<BrivaVik.Services.FilteringService>();
            services.AddSingleton<IConfigurationLoadingService, ConfigurationLoadingService>();
            services.AddSingleton<IValidationService, BrivaVik.Services.ValidationService>();
            // The property initializers for Reporter and Messages have already run by this point,
            // so the lambda registers the very instances that tests inspect.
            services.AddSingleton<IOperationReporter>(Reporter);
            services.AddSingleton<WiringAccessoryGroupValidator>();
            services.AddSingleton<ITaskMessageService>(Messages);
        });
    }

    public Document Document { get; }
    public Level Level { get; }
    public UIDocument UiDocument { get; }
    public IHost Host { get; }
    public RecordingMessages Messages { get; } = new();
    public RecordingReporter Reporter { get; } = new();

    public T Get<T>() where T : notnull => Host.Services.GetRequiredService<T>();

    /// <summary>
    /// A Generic Model type of a family already in the project, carrying the schema when given.
    /// </summary>
    public FamilySymbol AddType(string family, string name, BrivaVikItemSchema? schema = null)
    {
        var symbol = new FamilySymbol(new Family(Document, family, Category.GetCategory(Document, BuiltInCategory.OST_GenericModel)), name);
        // The schema is saved inside a transaction because it is written onto the element; without
        // a schema the type is returned as it is.
        if (schema is not null) InTransaction(() => Get<IRevitJsonStorage<BrivaVikItemSchema>>().Save(symbol, schema));
        return symbol;
    }

    /// <summary>
    /// The family name matches the BV_SocketOutlet.rfa rows of Wa, and the category defaults to
    /// WiringAccessory. For example, Schema("S1") describes the Classic simple socket.
    /// </summary>
    public static BrivaVikItemSchema Schema(string itemCode, WaCategory category = WaCategory.WiringAccessory) =>
        new() { ItemCode = itemCode, Category = category, RevitFamilyName = "BV_SocketOutlet.rfa" };

    /// <summary>
    /// An instance on the level with one connector at its location point.
    /// </summary>
    public FamilyInstance AddInstance(FamilySymbol symbol, XYZ point)
    {
        var instance = Document.Create.NewFamilyInstance(point, symbol, Level, StructuralType.NonStructural);
        // The connector is not kept here; it is created for the instance at index 0, translated to
        // the same point, so it sits on the location point.
        _ = new Connector(instance, 0, Transform.CreateTranslation(point));
        return instance;
    }

    public IList<FamilyInstance> Instances() =>
        new FilteredElementCollector(Document).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();

    /// <summary>
    /// Commit runs only when action returns normally; if it throws, the transaction is only
    /// disposed and the exception passes to the caller.
    /// </summary>
    public T InTransaction<T>(Func<T> action)
    {
        using var transaction = new Transaction(Document, "test");
        transaction.Start();
        var result = action();
        transaction.Commit();
        return result;
    }

    /// <summary>
    /// The action is wrapped as a function returning 0 so the generic overload's transaction
    /// handling is reused.
    /// </summary>
    public void InTransaction(Action action) => InTransaction(() => { action(); return 0; });

    public void Dispose()
    {
        _wa.Dispose();
        _plates.Dispose();
        // The folder is removed only if preferences were written to it, since nothing creates it
        // beforehand.
        if (Directory.Exists(_settings)) Directory.Delete(_settings, true);
    }
}

/// <summary>
/// Keeps what a placement reports; Flush only counts, since the real one opens a window.
/// </summary>
internal sealed class RecordingReporter : IOperationReporter
{
    public List<OperationError> Errors { get; } = new();
    public int Flushes { get; private set; }
    public void Add(OperationError error) => Errors.Add(error);
    /// <summary>
    /// Reset clears the recorded errors but leaves Flushes counting, so a test can check both
    /// across several placements.
    /// </summary>
    public void Reset() => Errors.Clear();
    public void Flush() => Flushes++;
}
