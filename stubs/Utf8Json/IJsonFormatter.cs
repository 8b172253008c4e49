// Stand-in for Utf8Json: IJsonFormatter.
namespace Utf8Json;

/// <summary>
/// A converter for one type, handed to <see cref="Resolvers.CompositeResolver.Create"/>. Here a
/// formatter is a System.Text.Json <see cref="System.Text.Json.Serialization.JsonConverter"/> that
/// also implements this interface.
/// </summary>
public interface IJsonFormatter;
