using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace FennoLio.Extensions;

/// <summary>
/// LINQ-style helpers for <see cref="ConnectorSet"/>, which is a non-generic IEnumerable. Entries
/// that are not connectors are skipped.
/// </summary>
public static class ConnectorSetExtensions
{
    public static bool Any(this ConnectorSet connectors)
    {
        return Enumerate(connectors).Any();
    }

    public static int Count(this ConnectorSet connectors)
    {
        return Enumerate(connectors).Count();
    }

    /// <summary>
    /// Throws InvalidOperationException for an empty set.
    /// </summary>
    public static Connector First(this ConnectorSet connectors)
    {
        return Enumerate(connectors).First();
    }

    public static Connector? FirstOrDefault(this ConnectorSet connectors)
    {
        return Enumerate(connectors).FirstOrDefault();
    }

    /// <summary>
    /// A new list in the set's order, so changing it leaves the set as it is.
    /// </summary>
    public static List<Connector> ToList(this ConnectorSet connectors)
    {
        return Enumerate(connectors).ToList();
    }

    /// <summary>
    /// The connector whose origin is nearest the point; of equal distances the first wins. Throws
    /// InvalidOperationException for an empty set.
    /// </summary>
    public static Connector GetClosest(this ConnectorSet connectors, XYZ point)
    {
        if (point is null)
        {
            throw new ArgumentNullException(nameof(point));
        }

        return Enumerate(connectors).OrderBy(c => c.Origin.DistanceTo(point)).First();
    }

    /// <summary>
    /// The connector with this Id, or null when the set has none.
    /// </summary>
    public static Connector? TryGetById(this ConnectorSet connectors, int id)
    {
        return Enumerate(connectors).FirstOrDefault(c => c.Id == id);
    }

    private static IEnumerable<Connector> Enumerate(ConnectorSet connectors)
    {
        if (connectors is null)
        {
            throw new ArgumentNullException(nameof(connectors));
        }

        return connectors.OfType<Connector>();
    }
}
