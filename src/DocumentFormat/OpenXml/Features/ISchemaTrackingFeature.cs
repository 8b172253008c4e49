/*
 * Exposes two mutable collections, one of root element qualified names and one of relationship
 * strings. It is marked experimental under its own diagnostic id, separate from the builder's id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using DocumentFormat.OpenXml.Framework;
using DocumentFormat.OpenXml.Packaging;

namespace DocumentFormat.OpenXml.Features;

[Experimental("OOXML0003", UrlFormat = "https://aka.ms/openxmlsdk-diagnostics#{0}")]
[Obsolete("This is an experimental APIs and is subject to change", DiagnosticId = "OOXML0003", UrlFormat = "https://aka.ms/openxmlsdk-diagnostics#{0}")]
internal interface ISchemaTrackingFeature
{
    ICollection<OpenXmlQualifiedName> RootElements { get; }

    ICollection<string> Relationships { get; }
}
