/*
 * Declares the factory that a package builder produces: Create takes an initializer and returns a
 * package. Unlike on the builder, TPackage has no constraint here.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using DocumentFormat.OpenXml.Features;
using DocumentFormat.OpenXml.Packaging;

namespace DocumentFormat.OpenXml.Builder;

[Experimental("OOXML0002", UrlFormat = "https://aka.ms/openxmlsdk-diagnostics#{0}")]
[Obsolete("This is an experimental APIs and is subject to change", DiagnosticId = "OOXML0002", UrlFormat = "https://aka.ms/openxmlsdk-diagnostics#{0}")]
internal interface IPackageFactory<TPackage>
{
    TPackage Create(IPackageInitializer initializer);
}
