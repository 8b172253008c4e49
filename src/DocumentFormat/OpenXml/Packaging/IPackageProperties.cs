/*
 * Exposes the package's core properties as settable values. Text fields are strings, while
 * LastPrinted, Created and Modified are nullable DateTime values that can be null.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace DocumentFormat.OpenXml.Packaging;

[Experimental("OOXML0001", UrlFormat = "https://aka.ms/openxmlsdk-diagnostics#{0}")]
[Obsolete("This is an experimental APIs and is subject to change", DiagnosticId = "OOXML0001", UrlFormat = "https://aka.ms/openxmlsdk-diagnostics#{0}")]
public interface IPackageProperties
{
    string Title { get; set; }

    string Subject { get; set; }

    string Creator { get; set; }

    string Keywords { get; set; }

    string Description { get; set; }

    string LastModifiedBy { get; set; }

    /// <summary>
    /// Revision is a string, not a number.
    /// </summary>
    string Revision { get; set; }

    DateTime? LastPrinted { get; set; }

    DateTime? Created { get; set; }

    DateTime? Modified { get; set; }

    string Category { get; set; }

    string Identifier { get; set; }

    /// <summary>
    /// This ContentType is a document property stored with the other core properties. It is
    /// separate from IPackagePart.ContentType.
    /// </summary>
    string ContentType { get; set; }

    string Language { get; set; }

    string Version { get; set; }

    string ContentStatus { get; set; }
}
