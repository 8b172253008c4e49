// Stand-in for Utf8Json: CompositeResolver.
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Utf8Json.Resolvers;

/// <summary>
/// Joins formatters and resolvers into one resolver, where the first that handles a type wins:
/// the formatters, then the resolvers in order. The last resolver is the fallback and also gives the
/// naming rules.
/// </summary>
public static class CompositeResolver
{
    /// <summary>
    /// Each formatter must be a <see cref="JsonConverter"/>; otherwise this throws
    /// <see cref="ArgumentException"/>.
    /// </summary>
    public static IJsonFormatterResolver Create(IJsonFormatter[] formatters, IJsonFormatterResolver[] resolvers)
    {
        var options = resolvers.Length > 0
            ? new JsonSerializerOptions(resolvers[^1].Options)
            : new JsonSerializerOptions();

        var earlier = formatters.Select(ToConverter)
            .Concat(resolvers.Take(resolvers.Length - 1).SelectMany(r => r.Options.Converters))
            .ToList();
        for (var i = 0; i < earlier.Count; i++)
        {
            options.Converters.Insert(i, earlier[i]);
        }

        return new OptionsResolver(options);
    }

    /// <summary>
    /// Joins the resolvers and makes the result <see cref="JsonSerializer"/>'s process-wide default.
    /// </summary>
    public static void RegisterAndSetAsDefault(params IJsonFormatterResolver[] resolvers)
    {
        JsonSerializer.SetDefaultResolver(Create([], resolvers));
    }

    private static JsonConverter ToConverter(IJsonFormatter formatter)
    {
        return formatter as JsonConverter
            ?? throw new ArgumentException($"{formatter.GetType().Name} is not a System.Text.Json JsonConverter.", nameof(formatter));
    }
}
