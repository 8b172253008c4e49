/*
 * Represents a cluster of wiring accessories that will share one plate, and at construction works
 * out whether the items run along the central item's local X or Y direction. That axis and
 * orientation drive IsPlateTypeValid, which checks a plate type against the orientation and item
 * count. They also drive GetOptimizedLocations, which spreads the items evenly along the axis
 * around their centre. Axis and Orientation are not recomputed when Items is reassigned, while
 * Center is recalculated on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using FennoLio.Core.Common.ValueObjects;
using FennoLio.Core.Extensions;
using FennoLio.Extensions;
using BrivaVik.Common.Entites.Plate;
using BrivaVik.Persistence;
using Nice3point.Revit.Extensions;

namespace BrivaVik.Features.Plates;

public class WiringAccessoryGroup
{
    /// <summary>
    /// Half-length of each probe line built by CreateAxisCurve: 2 metres via FromMeters, so each
    /// line spans 4 metres.
    /// </summary>
    private readonly double _axisLength = UnitUtilsExtensions.FromMeters(2);
    private readonly WiringAccessoryGroupValidator _groupValidator;
    private readonly RepositoryPlates _platesRepository;

    public WiringAccessoryGroup(
        IEnumerable<WiringAccessoryItem> items,
        bool isDouble,
        WiringAccessoryGroupValidator groupValidator,
        RepositoryPlates platesRepository)
    {
        Items = items;
        DoublePlateRequired = isDouble;
        _groupValidator = groupValidator;
        _platesRepository = platesRepository;
        (XYZ axis, Orientation orientation) = DetermineGroupAxisAndOrientation();
        Orientation = orientation;
        Axis = axis;
    }

    public IEnumerable<WiringAccessoryItem> Items { get; set; }
    public bool DoublePlateRequired { get; }
    public XYZ Center => GetCenter(Items.Select(item => item.Element.GetLocationPoint()));
    public Orientation Orientation { get; }
    public XYZ Axis { get; }
    public ElementId? HostId { get; set; }

    public bool IsPlateTypeValid(PlateType plateType)
    {
        if (plateType.OrientationEnum != Orientation) return false;

        // A horizontal plate holds one item per two modules, so 4 modules means 2 items; a
        // vertical plate holds one item per row.
        int numberOfItems = plateType.OrientationEnum == Orientation.Horizontal
            ? plateType.Modules / 2
            : plateType.RowsCount;

        if (numberOfItems != Items.Count()) return false;

        return true;
    }

    public bool IsSizeMatching(PlateConfiguration configuration)
    {
        // Only the text "true", in any letter case, counts as a double-socket configuration.
        bool isDouble = configuration.DoubleSocket.Equals("true", StringComparison.OrdinalIgnoreCase);
        return DoublePlateRequired == isDouble;
    }

    public XYZ GetCenter(IEnumerable<XYZ> locations)
    {
        locations.ThrowIfNullOrEmpty();

        if (locations.Count() == 1) return locations.First();

        var x = locations.Average(p => p.X);
        var y = locations.Average(p => p.Y);
        var z = locations.Average(p => p.Z);

        return new XYZ(x, y, z);
    }

    public IList<(Element Element, XYZ TargetLocation)> GetOptimizedLocations(double distanceBetweenItemsInMm)
    {
        Items.ThrowIfNullOrEmpty();

        // A single item keeps its own location, which also keeps the null Axis of one-item groups
        // out of the calculation.
        if (Items.Count() == 1)
            return new List<(Element Element, XYZ TargetLocation)>(1)
            {
                (Items.First().Element, Items.First().Element.GetLocationPoint())
            };

        // Ideal points are centred on Center at the given spacing: for 3 items at 70 mm, half is 1
        // and the offsets along Axis are -70, 0 and +70 mm.
        var spacing = distanceBetweenItemsInMm.FromMillimeters();
        var count = Items.Count();
        double half = (count - 1) / 2.0;

        List<XYZ> ideal = Items.Select((item, idx) =>
        {
            double offset = (idx - half) * spacing;
            XYZ? offsetVector = Axis?.Normalize() * offset;
            return offsetVector + Center;
        }).ToList();

        IList<(Element Element, XYZ TargetLocation)> result = new List<(Element Element, XYZ TargetLocation)>();

        // Greedy matching in Items order: each item takes the nearest ideal point still free,
        // which is then removed so no two items share a target.
        foreach (WiringAccessoryItem? item in Items)
        {
            XYZ p = item.Element.GetLocationPoint();
            XYZ best = ideal.GetClosest(p);
            ideal.Remove(best);
            result.Add((item.Element, best));
        }

        return result;
    }

    private (XYZ Axis, Orientation Orientation) DetermineGroupAxisAndOrientation()
    {
        Items.ThrowIfNullOrEmpty();
        Element closestElement = Items.Select(i => i.Element).GetClosest(Center);

        WiringAccessoryItem closestItem = Items.First(i => i.Element.Id == closestElement.Id);
        XYZ location = closestItem.Element.GetLocationPoint();

        // One item gives no direction to measure, so the axis is null and the orientation defaults
        // to horizontal.
        if (Items.Count() == 1) return (null!, Orientation.Horizontal);

        FamilyInstance? fi = closestItem.Element as FamilyInstance;
        if (fi == null) throw new InvalidOperationException("Item is not a FamilyInstance.");

        Transform transform = fi.GetTransform();
        XYZ basisX = transform.BasisX;
        XYZ basisY = transform.BasisY;

        Line curveX = CreateAxisCurve(location, basisX);
        Line curveY = CreateAxisCurve(location, basisY);

        double totalDistanceX = SumDistanceToLine(curveX);
        double totalDistanceY = SumDistanceToLine(curveY);

        // The probe line with the smaller total distance wins, and a tie picks basisY and so
        // Vertical. Items lined up along local X give an X sum near zero, hence Horizontal.
        XYZ axisDirection = totalDistanceX < totalDistanceY ? basisX : basisY;
        Orientation orientation = axisDirection == basisX ? Orientation.Horizontal : Orientation.Vertical;

        return (axisDirection, orientation);
    }

    private double SumDistanceToLine(Line curve)
    {
        return Items.Sum(i => curve.Distance(i.Element.GetLocationPoint()));
    }

    public override bool Equals(object? obj)
    {
        if (obj is not WiringAccessoryGroup other) return false;
        // Equality needs the same orientation, the same host and the same element ids in the same
        // order, so identical items listed in another order are not equal.
        if (Orientation != other.Orientation || HostId != other.HostId) return false;

        return Items.Select(i => i.Element.Id).SequenceEqual(other.Items.Select(i => i.Element.Id));
    }

    public override int GetHashCode()
    {
        var hash = 17;
        hash = hash * 23 + Orientation.GetHashCode();
        hash = hash * 23 + (HostId?.GetHashCode() ?? 0);
        // Built from the same fields as Equals, so assigning HostId or Items changes the hash.
        foreach (WiringAccessoryItem i in Items) hash = hash * 23 + i.Element.Id.GetHashCode();
        return hash;
    }

    private Line CreateAxisCurve(XYZ location, XYZ direction)
    {
        return Line.CreateBound(location - direction * _axisLength, location + direction * _axisLength);
    }
}
