/*
 * Pairs a wiring-accessory group with a plate configuration, plate type and family symbol, and
 * gives it value equality over configuration code, plate type and symbol id; the group is left out
 * of both Equals and GetHashCode.
 */
using Autodesk.Revit.DB;
using BrivaVik.Common.Entites.Plate;

namespace BrivaVik.Features.Plates;

internal class PlateDefinition(
    WiringAccessoryGroup group,
    PlateConfiguration configuration,
    PlateType type,
    FamilySymbol symbol)
{
    public WiringAccessoryGroup Group { get; set; } = group;
    public PlateConfiguration Configuration { get; set; } = configuration;
    public PlateType Type { get; set; } = type;
    public FamilySymbol Symbol { get; set; } = symbol;

    public override bool Equals(object? obj)
    {
        if (obj is not PlateDefinition other) return false;

        return Configuration.Code == other.Configuration.Code &&
               Type.Equals(other.Type) &&
               Symbol.Id == other.Symbol.Id;
    }

    public override int GetHashCode()
    {
        unchecked
        {
            var hash = 17;
            // Folds the fields as ((17*23 + code)*23 + type)*23 + symbol id, the same three fields
            // Equals compares, with 0 for a missing one.
            hash = ((hash * 23 + (Configuration?.Code?.GetHashCode() ?? 0)) * 23 + Type.GetHashCode()) * 23;
            hash += Symbol?.Id?.GetHashCode() ?? 0;
            return hash;
        }
    }
}
