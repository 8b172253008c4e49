/*
 * Looks up, adds and checks parts by URI. Add takes the URI as an argument separate from the part.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using DocumentFormat.OpenXml.Packaging;

namespace DocumentFormat.OpenXml.Features;

internal interface IPartsFeature
{
    bool TryGetPart(Uri uri, [MaybeNullWhen(false)] out OpenXmlPart part);

    void Add(Uri uri, OpenXmlPart part);

    bool Contains(Uri uri);
}
