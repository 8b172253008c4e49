/*
 * Maps content types to file extensions. Register stores a pair and TryGetExtension looks one up;
 * the extension is only set when it returns true.
 */
using System.Diagnostics.CodeAnalysis;

namespace DocumentFormat.OpenXml.Features;

public interface IPartExtensionFeature
{
    void Register(string contentType, string extension);

    bool TryGetExtension(string contentType, [MaybeNullWhen(false)] out string extension);
}
