using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using BrivaVik.Common.Entites.Plate;
using BrivaVik.Persistence;

namespace BrivaVik.Features.Plates;

/// <summary>
/// Checks a group of wiring accessories against a plate configuration and finds the host its
/// plate goes on.
/// </summary>
public class WiringAccessoryGroupValidator(RepositoryWA repositoryWa)
{
    /// <summary>
    /// The items whose own configuration is of another range than the plate configuration, since
    /// a plate only fits the accessories of its range. Ranges are compared ignoring case; an item
    /// the repository does not hold never matches.
    /// </summary>
    public IList<WiringAccessoryItem> GetItemsNotMatchingConfiguration(WiringAccessoryGroup group, PlateConfiguration configuration)
    {
        return group.Items
            .Where(i =>
            {
                var itemConfiguration = repositoryWa.TryGetByCode(repositoryWa.TryGetItem(i.Schema)?.ConfigurationCode);
                return !string.Equals(itemConfiguration?.Range, configuration.Range, StringComparison.OrdinalIgnoreCase);
            })
            .ToList();
    }

    /// <summary>
    /// The id of the element every item of the group is hosted by, or null when an item has no
    /// host or the items sit on different hosts.
    /// </summary>
    public ElementId? GetCommonHostId(WiringAccessoryGroup group)
    {
        var hostIds = group.Items
            .Select(i => (i.Element as FamilyInstance)?.Host?.Id)
            .Distinct()
            .ToList();

        return hostIds.Count == 1 ? hostIds[0] : null;
    }
}
