/*
 * Hands out a new SqliteConnection over the stored connection string on each call, so no two
 * callers share a connection.
 */
using Microsoft.Data.Sqlite;
using System.Data;

namespace BrivaVik.Persistence;

/// <summary>
/// A SQLite catalogue, for example "Data Source=\"C:/Add-in/Resources/hg_wa.db\"".
/// </summary>
public class Context<T> : IContext<T> where T : class
{
    private readonly string _connectionString;

    public Context(string connectionString)
    {
        _connectionString = connectionString;
    }

    public IDbConnection CreateConnection()
    {
        return new SqliteConnection(_connectionString);
    }
}
