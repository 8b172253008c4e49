namespace FennoLio.Core.Json;

/// <summary>
/// Serializes with the resolver registered by AddJson, so custom formatters apply everywhere.
/// </summary>
public interface IJsonService
{
    /// <summary>
    /// May return null, for example for the JSON literal null. Malformed JSON throws.
    /// </summary>
    T Deserialize<T>(string json);

    string Serialize<T>(T value);
}
