// Stand-in for Utf8Json: StandardResolver.
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Utf8Json.Resolvers;

/// <summary>
/// Utf8Json's standard rules: public properties and fields, names as declared and matched
/// case-sensitively, nulls written, enums by name. Objects without a parameterless constructor are
/// rebuilt through their public constructor whose parameters are named after the properties.
/// </summary>
public static class StandardResolver
{
    public static readonly IJsonFormatterResolver Default = new OptionsResolver(new JsonSerializerOptions
    {
        IncludeFields = true,
        PropertyNameCaseInsensitive = false,
        Converters = { new JsonStringEnumConverter() },
    });
}
