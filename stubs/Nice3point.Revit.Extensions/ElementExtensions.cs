// Stand-in for Nice3point.Revit.Extensions: ElementExtensions, helpers on Autodesk.Revit.DB.Element.
using Autodesk.Revit.DB;

namespace Nice3point.Revit.Extensions;

/// <summary>
/// Helpers on elements.
/// </summary>
public static class ElementExtensions
{
    /// <summary>
    /// The element's own parameter with this shared-parameter GUID, else its type's, else null.
    /// </summary>
    public static Parameter? FindParameter(this Element element, Guid guid)
    {
        var parameter = element.get_Parameter(guid);
        if (parameter is not null) return parameter;

        var typeId = element.GetTypeId();
        if (typeId == ElementId.InvalidElementId) return null;

        return element.Document.GetElement(typeId)?.get_Parameter(guid);
    }
}
