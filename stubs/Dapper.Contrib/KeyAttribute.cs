// Stand-in for Dapper.Contrib: KeyAttribute.
namespace Dapper.Contrib.Extensions;

/// <summary>
/// Marks the property that holds an entity's key, a key the database generates.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class KeyAttribute : Attribute;
