// Stand-in for Nice3point.Revit.Toolkit: the namespace Nice3point.Revit.Toolkit.Utils.
namespace Nice3point.Revit.Toolkit.Utils;

/// <summary>
/// Keeps the namespace in existence: the add-in imports it (OverwriteService) but uses nothing from it;
/// the real library keeps only internal helpers here.
/// </summary>
internal static class NamespaceMarker;
