// Stand-in for Nice3point.Revit.Toolkit: the namespace Nice3point.Revit.Toolkit.External.
namespace Nice3point.Revit.Toolkit.External;

/// <summary>
/// Keeps the namespace in existence: the add-in imports it (RibbonFilteringService) but uses none of
/// the external command and application bases that the real library keeps here.
/// </summary>
internal static class NamespaceMarker;
