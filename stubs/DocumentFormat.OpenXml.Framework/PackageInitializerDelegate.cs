// Stand-in for DocumentFormat.OpenXml.Builder's PackageInitializerDelegate<TPackage>, which the package keeps internal.
namespace DocumentFormat.OpenXml.Builder;

/// <summary>
/// Initializes a package as it is built.
/// </summary>
public delegate void PackageInitializerDelegate<TPackage>(TPackage package);
