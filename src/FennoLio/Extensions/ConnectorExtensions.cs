using System;
using System.Linq;
using Autodesk.Revit.DB;

namespace FennoLio.Extensions;

/// <summary>
/// Helpers for a single <see cref="Connector"/>.
/// </summary>
public static class ConnectorExtensions
{
    /// <summary>
    /// The first valid connector of another element that this one is joined to, or null when it
    /// is joined to none.
    /// </summary>
    public static Connector? TryGetConnected(this Connector connector)
    {
        if (connector is null)
        {
            throw new ArgumentNullException(nameof(connector));
        }

        if (!connector.IsConnected)
        {
            return null;
        }

        return connector.AllRefs
            .OfType<Connector>()
            .FirstOrDefault(c => c.IsValidObject && c.Owner.Id != connector.Owner.Id);
    }

    /// <summary>
    /// Disconnects this connector from the connector returned by TryGetConnected and returns that
    /// former partner, or null when there was nothing to disconnect. Needs an open transaction.
    /// </summary>
    public static Connector? TryDisconnect(this Connector connector)
    {
        var connected = connector.TryGetConnected();
        if (connected is null)
        {
            return null;
        }

        connector.DisconnectFrom(connected);
        return connected;
    }
}
