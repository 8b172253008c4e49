using Autodesk.Revit.DB;
using BrivaVik.Common.Entites.WA.Item;
using BrivaVik.Common.Schemas;
using BrivaVik.Persistence;

namespace BrivaVik.Features.Plates;

/// <summary>
/// A placed wiring accessory taken into plates placement, with the item schema of its type.
/// </summary>
public class WiringAccessoryItem
{
    /// <summary>
    /// The size of every item that is not a socket outlet: it takes one unit, as a simple socket
    /// does.
    /// </summary>
    private const string SingleUnit = "Simple socket";

    public WiringAccessoryItem(Element element, BrivaVikItemSchema schema)
    {
        Element = element;
        Schema = schema;
    }

    public Element Element { get; }

    public BrivaVikItemSchema Schema { get; }

    /// <summary>
    /// The NumberOfUnits of a socket outlet item, e.g. "Simple socket" or "Double socket". Other
    /// items, and items the repository does not hold, count as a simple socket.
    /// </summary>
    public string TryGetNumberOfUnits(RepositoryWA repository)
    {
        return repository.TryGetItem(Schema) is SocketOutlet socketOutlet ? socketOutlet.NumberOfUnits : SingleUnit;
    }
}
