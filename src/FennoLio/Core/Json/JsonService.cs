using Utf8Json;

namespace FennoLio.Core.Json;

/// <summary>
/// Uses the composite resolver that ConfigureJson registers, passed explicitly rather than taken
/// from Utf8Json's process-wide default.
/// </summary>
public class JsonService(IJsonFormatterResolver resolver) : IJsonService
{
    private readonly IJsonFormatterResolver _resolver = resolver;

    public T Deserialize<T>(string json)
    {
        return JsonSerializer.Deserialize<T>(json, _resolver);
    }

    public string Serialize<T>(T value)
    {
        return JsonSerializer.ToJsonString(value, _resolver);
    }
}
