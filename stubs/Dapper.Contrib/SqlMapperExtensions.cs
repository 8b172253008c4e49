// Stand-in for Dapper.Contrib: SqlMapperExtensions, entity reads over Dapper.
using System.Data;
using System.Reflection;

namespace Dapper.Contrib.Extensions;

/// <summary>
/// Reads entities by their mapping: the table is the class's <see cref="TableAttribute"/> name, or the
/// class name with an "s"; the key is the property marked <see cref="KeyAttribute"/> or
/// <see cref="ExplicitKeyAttribute"/>, or else the property named Id. Columns map to properties by name
/// through Dapper.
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

    /// <summary>
    /// The row whose key equals <paramref name="id"/>, or null when there is none.
    /// </summary>
    /// <exception cref="DataException">The entity has no single key property.</exception>
    public static T Get<T>(this IDbConnection connection, object id) where T : class
    {
        var type = typeof(T);
        var key = GetKeyProperty(type);
        var parameters = new DynamicParameters();
        parameters.Add("@id", id);

        return connection.QueryFirstOrDefault<T>(
            $"select * from {GetTableName(type)} where {key.Name} = @id", parameters);
    }

    private static string GetTableName(Type type)
    {
        return type.GetCustomAttribute<TableAttribute>()?.Name ?? type.Name + "s";
    }

    private static PropertyInfo GetKeyProperty(Type type)
    {
        var properties = type.GetProperties();
        var keys = properties
            .Where(p => p.IsDefined(typeof(KeyAttribute)) || p.IsDefined(typeof(ExplicitKeyAttribute)))
            .ToList();
        if (keys.Count == 0)
        {
            keys = properties.Where(p => p.Name.Equals("Id", StringComparison.OrdinalIgnoreCase)).ToList();
        }

        if (keys.Count != 1)
        {
            throw new DataException($"{type.Name} needs exactly one [Key] or [ExplicitKey] property, or one named Id.");
        }

        return keys[0];
    }
}
