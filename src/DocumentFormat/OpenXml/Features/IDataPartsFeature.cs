/*
 * Keeps data parts that are looked up by URI, and supports adding, removing, counting and
 * enumerating them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using DocumentFormat.OpenXml.Packaging;

namespace DocumentFormat.OpenXml.Features;

internal interface IDataPartsFeature
{
    /// <summary>
    /// dataPart is only guaranteed to be set when this returns true.
    /// </summary>
    bool TryGetDataPart(Uri uri, [MaybeNullWhen(false)] out DataPart dataPart);

    void Add(DataPart dataPart);

    int Count { get; }

    bool Remove(DataPart dataPart);

    IEnumerable<DataPart> Parts { get; }
}
