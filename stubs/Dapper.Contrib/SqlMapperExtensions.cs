// Stand-in for Dapper.Contrib: SqlMapperExtensions, entity reads over Dapper.
using System.Data;
using System.Reflection;

namespace Dapper.Contrib.Extensions;

/// <summary>
/// Reads entities by their mapping: the table is the class's <see cref="TableAttribute"/> name, or the
/// class name with an "s". Columns map to properties by name through Dapper.
/// </summary>
public static class SqlMapperExtensions
{
    /// <summary>
    /// Every row of the entity's table.
    /// </summary>
    public static IEnumerable<T> GetAll<T>(this IDbConnection connection) where T : class
    {
        return connection.Query<T>($"select * from {GetTableName(typeof(T))}");
    }

    private static string GetTableName(Type type)
    {
        return type.GetCustomAttribute<TableAttribute>()?.Name ?? type.Name + "s";
    }
}
