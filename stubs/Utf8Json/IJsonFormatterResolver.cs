// Stand-in for Utf8Json: IJsonFormatterResolver.
using System.Text.Json;

namespace Utf8Json;

/// <summary>
/// Decides how each type is written and read. Here a resolver hands that on to System.Text.Json
/// through its <see cref="Options"/>.
/// </summary>
public interface IJsonFormatterResolver
{
    /// <summary>
    /// The System.Text.Json options that carry this resolver's naming rules and converters.
    /// </summary>
    JsonSerializerOptions Options { get; }
}
