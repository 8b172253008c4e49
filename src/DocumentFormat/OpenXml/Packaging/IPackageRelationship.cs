/*
 * Describes one relationship: its id, its type string, its source and target URIs, and a
 * TargetMode, the System.IO.Packaging enum with Internal and External.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO.Packaging;

namespace DocumentFormat.OpenXml.Packaging;

[Experimental("OOXML0001", UrlFormat = "https://aka.ms/openxmlsdk-diagnostics#{0}")]
[Obsolete("This is an experimental APIs and is subject to change", DiagnosticId = "OOXML0001", UrlFormat = "https://aka.ms/openxmlsdk-diagnostics#{0}")]
public interface IPackageRelationship
{
    string Id { get; }

    string RelationshipType { get; }

    Uri SourceUri { get; }

    TargetMode TargetMode { get; }

    Uri TargetUri { get; }
}
