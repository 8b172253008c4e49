// Stand-in for Utf8Json: JsonSerializer, handing on to System.Text.Json.
using Utf8Json.Resolvers;

namespace Utf8Json;

/// <summary>
/// Writes and reads JSON with a resolver: the one given, or else the process-wide default, which
/// starts as <see cref="StandardResolver.Default"/>.
/// </summary>
public static class JsonSerializer
{
    private static IJsonFormatterResolver s_defaultResolver = StandardResolver.Default;

    /// <summary>
    /// Replaces the resolver that calls without one use.
    /// </summary>
    internal static void SetDefaultResolver(IJsonFormatterResolver resolver)
    {
        s_defaultResolver = resolver ?? throw new ArgumentNullException(nameof(resolver));
    }

    /// <summary>
    /// The value as a JSON string.
    /// </summary>
    public static string ToJsonString<T>(T obj, IJsonFormatterResolver resolver = null)
    {
        return System.Text.Json.JsonSerializer.Serialize(obj, (resolver ?? s_defaultResolver).Options);
    }

    /// <summary>
    /// Reads a value from a JSON string. Throws <see cref="System.Text.Json.JsonException"/> on
    /// malformed JSON.
    /// </summary>
    public static T Deserialize<T>(string json, IJsonFormatterResolver resolver = null)
    {
        return System.Text.Json.JsonSerializer.Deserialize<T>(json, (resolver ?? s_defaultResolver).Options);
    }
}
