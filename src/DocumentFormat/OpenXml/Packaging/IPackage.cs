/*
 * Abstracts a package built on System.IO.Packaging types. It covers finding, creating and deleting
 * parts by URI, the package-level relationships, the core properties, the file access the package
 * was opened with, and Save.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Packaging;

namespace DocumentFormat.OpenXml.Packaging;

[Experimental("OOXML0001", UrlFormat = "https://aka.ms/openxmlsdk-diagnostics#{0}")]
[Obsolete("This is an experimental APIs and is subject to change", DiagnosticId = "OOXML0001", UrlFormat = "https://aka.ms/openxmlsdk-diagnostics#{0}")]
public interface IPackage
{
    FileAccess FileOpenAccess { get; }

    IPackageProperties PackageProperties { get; }

    IEnumerable<IPackagePart> GetParts();

    IPackagePart GetPart(Uri uriTarget);

    bool PartExists(Uri partUri);

    void Save();

    /// <summary>
    /// compressionOption is the System.IO.Packaging enum that sets how the new part's data is
    /// compressed.
    /// </summary>
    IPackagePart CreatePart(Uri partUri, string contentType, CompressionOption compressionOption);

    void DeletePart(Uri uri);

    IRelationshipCollection Relationships { get; }
}
