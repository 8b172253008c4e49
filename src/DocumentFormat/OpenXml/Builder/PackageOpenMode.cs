/*
 * Lists three ways to open a package: Create, Read and ReadWrite, under the same experimental
 * diagnostic id as the builder.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace DocumentFormat.OpenXml.Builder;

[Experimental("OOXML0002", UrlFormat = "https://aka.ms/openxmlsdk-diagnostics#{0}")]
[Obsolete("This is an experimental APIs and is subject to change", DiagnosticId = "OOXML0002", UrlFormat = "https://aka.ms/openxmlsdk-diagnostics#{0}")]
internal enum PackageOpenMode
{
    Create,
    Read,
    ReadWrite,
}
