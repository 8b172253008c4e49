/*
 * Manages relationships keyed by id: they can be enumerated, created toward a target, removed,
 * indexed and tested by id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO.Packaging;

namespace DocumentFormat.OpenXml.Packaging;

[Experimental("OOXML0001", UrlFormat = "https://aka.ms/openxmlsdk-diagnostics#{0}")]
[Obsolete("This is an experimental APIs and is subject to change", DiagnosticId = "OOXML0001", UrlFormat = "https://aka.ms/openxmlsdk-diagnostics#{0}")]
public interface IRelationshipCollection : IEnumerable<IPackageRelationship>
{
    /// <summary>
    /// id is optional and defaults to null. The created relationship is returned, so a caller can
    /// read the Id it ended up with.
    /// </summary>
    IPackageRelationship Create(Uri targetUri, TargetMode targetMode, string relationshipType, string id = null);

    void Remove(string id);

    IPackageRelationship this[string id] { get; }

    int Count { get; }

    bool Contains(string id);
}
