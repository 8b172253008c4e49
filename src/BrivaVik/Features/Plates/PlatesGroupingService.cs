/*
 * Splits a list of wiring accessories into clusters of nearby, similarly oriented items that share
 * a unit-count string, and wraps each cluster as a WiringAccessoryGroup. Group seeds each cluster
 * from the first remaining item. CollectItems then recursively pulls in every item that matches
 * the seed's unit count and lies within the distance and rotation tolerances of any item already
 * collected. Matched items are removed from the caller's list as they are found, so no item joins
 * two groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using FennoLio.Extensions;
using BrivaVik.Persistence;

namespace BrivaVik.Features.Plates;

public class PlatesGroupingService(
    WiringAccessoryGroupValidator groupValidator,
    RepositoryPlates repositoryPlates,
    RepositoryWA repositoryWa)
{
    public IEnumerable<WiringAccessoryGroup> Group(
        List<WiringAccessoryItem> wiringAccessories,
        double distanceToleranceFeets,
        double rotationToleranceRadians)
    {
        // Runs lazily: a group is built only when the caller enumerates to it, and the passed list
        // is consumed along the way.
        while (wiringAccessories.Any())
        {
            List<WiringAccessoryItem> group = [];

            WiringAccessoryItem item = wiringAccessories.First();
            wiringAccessories.Remove(item);
            group.Add(item);

            string itemSize = item.TryGetNumberOfUnits(repositoryWa);

            CollectItems(
                item,
                itemSize,
                wiringAccessories,
                group,
                distanceToleranceFeets,
                rotationToleranceRadians);

            // A double plate is required unless the unit-count string is "Simple socket", compared
            // ignoring case.
            yield return new WiringAccessoryGroup(
                group,
                !itemSize.Equals("Simple socket", StringComparison.OrdinalIgnoreCase),
                groupValidator,
                repositoryPlates);
        }
    }

    private void CollectItems(
        WiringAccessoryItem item,
        string itemSize,
        List<WiringAccessoryItem> waItems,
        List<WiringAccessoryItem> group,
        double distanceToleranceFeet,
        double rotationToleranceRadians)
    {
        foreach (WiringAccessoryItem newItem in CollectItemsWithinDistanceAndRotationWithSameSize(
                     item,
                     itemSize,
                     waItems,
                     distanceToleranceFeet,
                     rotationToleranceRadians))
        {
            group.Add(newItem);

            // Recursing from each new member makes matching transitive: with a 0.15 ft tolerance,
            // items at 0, 0.1 and 0.2 ft all join one group although the outer two are 0.2 ft
            // apart.
            CollectItems(
                newItem,
                itemSize,
                waItems,
                group,
                distanceToleranceFeet,
                rotationToleranceRadians);
        }
    }

    private IList<WiringAccessoryItem> CollectItemsWithinDistanceAndRotationWithSameSize(
        WiringAccessoryItem item,
        string itemSize,
        List<WiringAccessoryItem> waItems,
        double distanceTolerance,
        double rotationTolerance,
        bool remove = true)
    {
        // An item without a connector or a point location matches nothing, so it ends up alone in
        // its group.
        if (item.Element.CollectConnectors().FirstOrDefault() is not { } itemConnector ||
            item.Element.Location is not LocationPoint { Point: var itemPoint }) return new List<WiringAccessoryItem>();

        Transform transform = itemConnector.CoordinateSystem;
        transform.Origin = XYZ.Zero;
        XYZ? itemBasisZ = transform.BasisZ;

        List<WiringAccessoryItem> result = waItems.Where(i =>
        {
            if (i.Element.CollectConnectors().FirstOrDefault() is not { } connector ||
                i.Element.Location is not LocationPoint { Point: var itemLocationPoint }) return false;

            if (itemSize != i.TryGetNumberOfUnits(repositoryWa)) return false;
            if (itemLocationPoint.DistanceTo(itemPoint) > distanceTolerance) return false;

            Transform Ctransform = connector.CoordinateSystem;
            Ctransform.Origin = XYZ.Zero;
            // Only the connectors' Z directions are compared; AngleTo gives radians from 0 to π,
            // so connectors facing opposite ways are about π apart.
            double rotation = itemBasisZ.AngleTo(Ctransform.BasisZ);

            return rotation <= rotationTolerance;
        }).ToList();

        if (!remove) return result;

        foreach (WiringAccessoryItem wiringAccessoryItem in result) waItems.Remove(wiringAccessoryItem);

        return result;
    }
}
