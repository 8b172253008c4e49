/*
 * Defines one step to run against an OpenXmlPackage. IPackageFactory.Create takes this as the
 * input for every package it creates.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using DocumentFormat.OpenXml.Packaging;

namespace DocumentFormat.OpenXml.Features;

[Experimental("OOXML0002", UrlFormat = "https://aka.ms/openxmlsdk-diagnostics#{0}")]
[Obsolete("This is an experimental APIs and is subject to change", DiagnosticId = "OOXML0002", UrlFormat = "https://aka.ms/openxmlsdk-diagnostics#{0}")]
internal interface IPackageInitializer
{
    void Initialize(OpenXmlPackage package);
}
