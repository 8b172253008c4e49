using Autodesk.Revit.DB;

namespace FennoLio.Extensions.Guards;

public static class ElementIdGuards
{
    /// <summary>
    /// False for null and for InvalidElementId, like Element.IsValid for ids.
    /// </summary>
    public static bool IsValid(this ElementId id)
    {
        return id is not null && id != ElementId.InvalidElementId;
    }
}
