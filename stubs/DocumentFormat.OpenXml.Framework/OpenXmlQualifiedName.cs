// Stand-in for DocumentFormat.OpenXml.Framework's OpenXmlQualifiedName, which the package keeps internal.
namespace DocumentFormat.OpenXml.Framework;

/// <summary>
/// A qualified XML name: a namespace URI and a local name.
/// </summary>
public readonly record struct OpenXmlQualifiedName(string Namespace, string Name);
