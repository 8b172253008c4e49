/*
 * Holds relationships as id-to-part pairs that can be enumerated as key-value pairs, and can be
 * tested by id or by part.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using DocumentFormat.OpenXml.Packaging;

namespace DocumentFormat.OpenXml.Features;

internal interface IPartRelationshipsFeature : IEnumerable<KeyValuePair<string, OpenXmlPart>>
{
    /// <summary>
    /// id defaults to null when the caller gives none.
    /// </summary>
    void Add(OpenXmlPart part, string id = null);

    bool Contains(string id);

    bool Contains(OpenXmlPart part);

    int Count { get; }

    IEnumerable<OpenXmlPart> Parts { get; }

    void Remove(string id);

    void Clear();

    /// <summary>
    /// part is only guaranteed to be set when this returns true.
    /// </summary>
    bool TryGetPart(string id, [MaybeNullWhen(false)] out OpenXmlPart part);
}
