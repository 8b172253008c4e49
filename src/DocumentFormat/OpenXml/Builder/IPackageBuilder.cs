/*
 * Describes a builder for one package type that keeps a shared property bag and chains initializer
 * delegates. It can be copied with Clone, and Build turns it into a factory that creates packages.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using DocumentFormat.OpenXml.Packaging;

namespace DocumentFormat.OpenXml.Builder;

[Experimental("OOXML0002", UrlFormat = "https://aka.ms/openxmlsdk-diagnostics#{0}")]
[Obsolete("This is an experimental APIs and is subject to change", DiagnosticId = "OOXML0002", UrlFormat = "https://aka.ms/openxmlsdk-diagnostics#{0}")]
internal interface IPackageBuilder<TPackage> where TPackage : OpenXmlPackage
{
    IDictionary<string, object> Properties { get; }
    /// <summary>
    /// configure receives a delegate and returns a delegate, so one step can wrap another. The
    /// builder is returned so that calls can be chained.
    /// </summary>
    IPackageBuilder<TPackage> Use(Func<PackageInitializerDelegate<TPackage>, PackageInitializerDelegate<TPackage>> configure);

    IPackageBuilder<TPackage> Clone();

    IPackageFactory<TPackage> Build();
}
