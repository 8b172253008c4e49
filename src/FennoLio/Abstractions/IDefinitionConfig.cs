/*
 * Holds a parameter's read-only name, Revit ForgeTypeId type and Guid string, together with three
 * settable visibility and editing flags.
 */
using Autodesk.Revit.DB;

namespace FennoLio.Abstractions;

public interface IDefinitionConfig
{
    string Name { get; }

    ForgeTypeId ParameterType { get; }

    string Guid { get; }

    bool HideWhenNoValue { get; set; }

    bool UserModifable { get; set; }

    bool Visible { get; set; }
}
