// Stand-in for Utf8Json: the resolvers that StandardResolver and CompositeResolver hand out.
using System.Text.Json;

namespace Utf8Json.Resolvers;

/// <summary>
/// A resolver that is nothing but its System.Text.Json options.
/// </summary>
internal sealed class OptionsResolver : IJsonFormatterResolver
{
    public OptionsResolver(JsonSerializerOptions options)
    {
        Options = options;
    }

    public JsonSerializerOptions Options { get; }
}
