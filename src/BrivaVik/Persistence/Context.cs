using Microsoft.Data.Sqlite;
using System.Data;

namespace BrivaVik.Persistence;

/// <summary>
/// A SQLite catalogue, for example "Data Source=\"C:/Add-in/Resources/hg_wa.db\"".
/// </summary>
public class Context<T> : IContext<T> where T : class
{
    public Context(string connectionString)
    {
        ConnectionString = connectionString;
    }

    public string ConnectionString { get; }

    public IDbConnection CreateConnection()
    {
        return new SqliteConnection(ConnectionString);
    }
}
