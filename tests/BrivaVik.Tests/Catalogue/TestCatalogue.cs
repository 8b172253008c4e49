/*
 * Builds a throwaway SQLite database file for each test from a SQL script and deletes it on
 * Dispose. The schema and sample constants hold the table layouts the repositories read, and tests
 * append their own INSERT statements to them. The constructor runs the script once through Dapper,
 * and Context hands repositories a new context on the same file. Each instance gets its own file
 * name, so tests never share data.
 */
using BrivaVik.Persistence;
using Dapper;
using Microsoft.Data.Sqlite;

namespace BrivaVik.Tests.Catalogue;

/// <summary>
/// A SQLite catalogue in a temp file, built from SQL (with optional Dapper parameters); deleted
/// on Dispose.
/// </summary>
internal sealed class TestCatalogue : IDisposable
{
    /// <summary>
    /// Columns have no declared types, so SQLite keeps each value as inserted. "Group" is quoted
    /// because GROUP is an SQL keyword.
    /// </summary>
    public const string WaSchema = """
        CREATE TABLE WaConfiguration (Code, Range, Category, MountingMode, Material, Colour, RalNumber, SurfaceFinishing, Country);
        CREATE TABLE WaItem (ItemCode, "Group", ConfigurationCode, ShortCode, RevitFamilyName, Function, Properties, Image, Country);
        CREATE TABLE Function (Name, "Group", Description, SmallImage, LargeImage);
        """;

    public const string PlatesSchema = """
        CREATE TABLE PlateConfiguration (Code, Range, Category, MountingMode, Colour, Material, MaterialQuality, RalNumber,
            CenterToCenterDistance, Module, Stack, Shape, Led, Label, DoubleSocket, Size, SurfaceFinishing, Country);
        CREATE TABLE PlateItem (ItemCode, ConfigurationCode, RevitFamilyName, ShortCode, Function, Image);
        CREATE TABLE PlateType (Name, Orientation, RowsCount, Modules, SmallImage, LargeImage);
        """;

    /// <summary>
    /// Two WA configurations (DE and FR), one function and one item each.
    /// </summary>
    public const string WaSample = WaSchema + """
        INSERT INTO WaConfiguration VALUES ('W1', 'Classic', 'Standard', 'Flush', 'PC', 'White', '9010', 'Glossy', 'DE'),
            ('W2', 'Edge', 'Design', 'Flush', 'Alu', 'Silver', '9006', 'Brushed', 'FR');
        INSERT INTO Function VALUES ('Thermostat: floor', 'Controls', 'Floor heating', x'01', x'0202');
        INSERT INTO WaItem VALUES ('I1', 'Thermostat', 'W1', 'S1', 'BV_Thermostat.rfa', 'Thermostat: floor', '{"Usage": "Floor"}', x'03', 'DE'),
            ('I2', 'Dimmer', 'W2', 'S2', 'BV_Dimmer.rfa', 'Dimmer: rotary', '{"TypeOfActuator": "Knob"}', NULL, 'FR');
        """;

    /// <summary>
    /// Two plate configurations (single and double), two plate types and one item each.
    /// </summary>
    public const string PlatesSample = PlatesSchema + """
        INSERT INTO PlateConfiguration VALUES
            ('P1', 'Classic', 'Standard', 'Flush', 'White', 'PC', 'Std', '9010', 71, 1, 'No', 'Square', 'No', 'No', 'false', 80, 'Glossy', 'DE'),
            ('P2', 'Classic', 'Standard', 'Flush', 'White', 'PC', 'Std', '9010', 71, 1, 'No', 'Square', 'No', 'No', 'true', 80, 'Glossy', 'DE');
        INSERT INTO PlateType VALUES ('2-gang vertical', 0, 2, 2, x'01', x'0202'), ('2-gang horizontal', 1, 1, 4, x'01', x'02');
        INSERT INTO PlateItem VALUES ('PI1', 'P1', 'BV_Plate.rfa', 'S', '2-gang vertical', NULL),
            ('PI2', 'P2', 'BV_Plate.rfa', 'S', '2-gang horizontal', NULL);
        """;

    /// <summary>
    /// Dapper opens the closed connection for the call and closes it afterwards. SQLite creates the
    /// file on first open. The whole multi-statement script runs in this one Execute call.
    /// </summary>
    public TestCatalogue(string sql, object? parameters = null)
    {
        using var connection = new SqliteConnection(ConnectionString);
        connection.Execute(sql, parameters);
    }

    /// <summary>
    /// The property initializer runs before the constructor body, so ConnectionString already has a
    /// path when the script runs. The "N" format gives 32 hex digits without hyphens.
    /// </summary>
    public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), $"brivavik-{Guid.NewGuid():N}.db");

    /// <summary>
    /// Quoted like the connection strings Host passes.
    /// </summary>
    public string ConnectionString => $"Data Source=\"{Path}\"";

    /// <summary>
    /// Each call returns a new context over the same file.
    /// </summary>
    public Context<T> Context<T>() where T : class => new(ConnectionString);

    public void Dispose()
    {
        // Pooled connections can keep the file open after use. Clearing the pools first lets
        // File.Delete remove it.
        SqliteConnection.ClearAllPools();
        File.Delete(Path);
    }
}
