// Stand-in for Dapper.Contrib: ExplicitKeyAttribute.
namespace Dapper.Contrib.Extensions;

/// <summary>
/// Marks the property that holds an entity's key, a key the caller supplies.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class ExplicitKeyAttribute : Attribute;
