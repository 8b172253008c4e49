/*
 * Creates an element for a qualified root name. The element is non-null only when TryCreate
 * returns true, and the name is passed by readonly reference.
 */
using System.Diagnostics.CodeAnalysis;
using DocumentFormat.OpenXml.Framework;

namespace DocumentFormat.OpenXml.Features;

internal interface IRootElementFeature
{
    bool TryCreate(in OpenXmlQualifiedName qname, [NotNullWhen(true)] out OpenXmlElement element);
}
