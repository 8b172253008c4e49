/*
 * Represents one part of a package: the package that owns it, its URI, its content type, its own
 * relationship collection, and a way to open a stream over its data.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace DocumentFormat.OpenXml.Packaging;

[Experimental("OOXML0001", UrlFormat = "https://aka.ms/openxmlsdk-diagnostics#{0}")]
[Obsolete("This is an experimental APIs and is subject to change", DiagnosticId = "OOXML0001", UrlFormat = "https://aka.ms/openxmlsdk-diagnostics#{0}")]
public interface IPackagePart
{
    IPackage Package { get; }

    Uri Uri { get; }

    string ContentType { get; }

    IRelationshipCollection Relationships { get; }

    /// <summary>
    /// Despite the parameter names open and write, any FileMode and FileAccess values can be
    /// passed.
    /// </summary>
    Stream GetStream(FileMode open, FileAccess write);
}
