// Stand-in for Dapper.Contrib: TableAttribute.
namespace Dapper.Contrib.Extensions;

/// <summary>
/// Names the table an entity class is read from.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class TableAttribute : Attribute
{
    public TableAttribute(string tableName)
    {
        Name = tableName;
    }

    /// <summary>
    /// The table name, used as written.
    /// </summary>
    internal string Name { get; }
}
