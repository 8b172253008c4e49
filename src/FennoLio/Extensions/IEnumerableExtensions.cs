using Autodesk.Revit.DB;
using FennoLio.Core.Extensions;
using Nice3point.Revit.Extensions;

namespace FennoLio.Extensions;

/// <summary>
/// Extension methods for working with collections of Revit elements and XYZ points.
/// </summary>
public static class IEnumerableExtensions
{
    /// <summary>
    /// Returns the element from the collection whose location point is closest to the specified target point.
    /// </summary>
    /// <param name="elements">The collection of elements to search through.</param>
    /// <param name="targetPoint">The target location point for distance calculation.</param>
    /// <returns>The element with the shortest distance to the target point, or the first element if none are valid.</returns>
    /// <exception cref="ArgumentException">Thrown when elements collection is null or empty.</exception>
    /// <exception cref="ArgumentNullException">Thrown when targetPoint is null.</exception>
    public static Element GetClosest(this IEnumerable<Element> elements, XYZ targetPoint)
    {
        // Both guards run before the search. An empty collection throws here instead of reaching
        // First() below.
        elements.ThrowIfNullOrEmpty(nameof(elements));
        targetPoint.ThrowIfNull(nameof(targetPoint));

        Element? closestElement = null;
        // Starting at double.MaxValue lets the first element with a location win. The strict
        // comparison keeps the earlier of equal distances: distances 5, 3, 3 return the element at
        // the first 3.
        double minDistance = double.MaxValue;

        foreach (var currentElement in elements)
        {
            var currentPoint = currentElement.TryGetLocationAsPoint();
            // Elements without a location point are skipped rather than failing the search.
            if (currentPoint == null) continue;

            var distance = targetPoint.DistanceTo(currentPoint);
            if (distance < minDistance)
            {
                closestElement = currentElement;
                minDistance = distance;
            }
        }

        // If no element had a location point, the first element is returned even though it has no
        // point itself.
        return closestElement ?? elements.First();
    }

    /// <summary>
    /// Returns the element from the collection whose location point is farthest from the specified target point.
    /// </summary>
    /// <param name="elements">The collection of elements to search through.</param>
    /// <param name="targetPoint">The target location point for distance calculation.</param>
    /// <returns>The element with the greatest distance from the target point, or the first element if none are valid.</returns>
    /// <exception cref="ArgumentException">Thrown when elements collection is null or empty.</exception>
    /// <exception cref="ArgumentNullException">Thrown when targetPoint is null.</exception>
    public static Element GetFarthest(this IEnumerable<Element> elements, XYZ targetPoint)
    {
        elements.ThrowIfNullOrEmpty(nameof(elements));
        targetPoint.ThrowIfNull(nameof(targetPoint));

        Element? farthestElement = null;
        // double.MinValue is below any distance, so the first located element always replaces it.
        // As in GetClosest, ties keep the earlier element.
        double maxDistance = double.MinValue;

        foreach (var currentElement in elements)
        {
            var currentPoint = currentElement.TryGetLocationAsPoint();
            if (currentPoint == null) continue;

            var distance = targetPoint.DistanceTo(currentPoint);
            if (distance > maxDistance)
            {
                farthestElement = currentElement;
                maxDistance = distance;
            }
        }

        // Same fallback as GetClosest: with no located elements, the first element is returned.
        return farthestElement ?? elements.First();
    }

    /// <summary>
    /// Returns the element from the collection whose location point is closest to the specified target element.
    /// </summary>
    /// <param name="elements">The collection of elements to search through.</param>
    /// <param name="targetElement">The target element to measure distances from.</param>
    /// <returns>The element closest to the target element, or null if target has no location.</returns>
    /// <exception cref="ArgumentNullException">Thrown when targetElement is null.</exception>
    public static Element? GetClosest(this IEnumerable<Element> elements, Element targetElement)
    {
        targetElement.ThrowIfNull(nameof(targetElement));

        var targetPoint = targetElement.TryGetLocationAsPoint();
        // A target without a location gives null. Otherwise an empty collection still throws in
        // the point-based overload.
        return targetPoint != null ? elements.GetClosest(targetPoint) : null;
    }

    /// <summary>
    /// Returns the element from the collection whose location point is farthest from the specified target element.
    /// </summary>
    /// <param name="elements">The collection of elements to search through.</param>
    /// <param name="targetElement">The target element to measure distances from.</param>
    /// <returns>The element farthest from the target element, or null if target has no location.</returns>
    /// <exception cref="ArgumentNullException">Thrown when targetElement is null.</exception>
    public static Element? GetFarthest(this IEnumerable<Element> elements, Element targetElement)
    {
        targetElement.ThrowIfNull(nameof(targetElement));

        var targetPoint = targetElement.TryGetLocationAsPoint();
        return targetPoint != null ? elements.GetFarthest(targetPoint) : null;
    }

    /// <summary>
    /// Returns elements sorted by distance from the source element, with closest first.
    /// </summary>
    /// <param name="elements">The collection of elements to sort.</param>
    /// <param name="targetElement">The target element to sort by distance from.</param>
    /// <returns>Elements sorted by proximity to the target element, or empty collection if target has no location.</returns>
    public static IEnumerable<Element> SortByClosest(this IEnumerable<Element> elements, Element targetElement)
    {
        // No null check on the target here. As in GetClosest, a curve target counts by its
        // midpoint; a target without a location gives an empty sequence, while an empty
        // collection throws in the point-based overload.
        var targetPoint = targetElement.TryGetLocationAsPoint();
        return targetPoint != null ? elements.SortByClosest(targetPoint) : [];
    }

    /// <summary>
    /// Returns the point from the collection that is closest to the specified target point.
    /// </summary>
    /// <param name="points">The collection of XYZ points to search through.</param>
    /// <param name="targetPoint">The target point for distance calculation.</param>
    /// <returns>The point with the shortest distance to the target, or the first point if none are valid.</returns>
    /// <exception cref="ArgumentNullException">Thrown when points or targetPoint is null.</exception>
    /// <exception cref="ArgumentException">Thrown when points collection is empty.</exception>
    public static XYZ GetClosest(this IEnumerable<XYZ> points, XYZ targetPoint)
    {
        points.ThrowIfNullOrEmpty(nameof(points));
        targetPoint.ThrowIfNull(nameof(targetPoint));

        // Every point is finite, so the first point always beats double.MaxValue.
        XYZ? closestPoint = null;
        double minDistance = double.MaxValue;

        foreach (var currentPoint in points)
        {
            var distance = targetPoint.DistanceTo(currentPoint);
            if (distance < minDistance)
            {
                closestPoint = currentPoint;
                minDistance = distance;
            }
        }

        // The fallback is reached only if no distance falls below double.MaxValue.
        return closestPoint ?? points.First();
    }

    /// <summary>
    /// Returns the point from the collection that is farthest from the specified point.
    /// </summary>
    /// <param name="points">The collection of XYZ points to search through.</param>
    /// <param name="point">The reference point for distance calculation.</param>
    /// <returns>The point with the greatest distance from the reference point.</returns>
    /// <exception cref="ArgumentNullException">Thrown when points or point is null.</exception>
    /// <exception cref="ArgumentException">Thrown when points collection is empty.</exception>
    public static XYZ GetFarthest(this IEnumerable<XYZ> points, XYZ point)
    {
        points.ThrowIfNullOrEmpty(nameof(points));
        point.ThrowIfNull(nameof(point));

        var maxDistance = double.MinValue;
        // Seeding with the first point means a result is always returned. The `<=` test keeps the
        // earliest of equal distances: 2, 4, 4 returns the first point at 4.
        var maxPoint = points.First();

        foreach (var item in points)
        {
            // DistanceTo is symmetric, so measuring from the item instead of the reference gives
            // the same value.
            var distance = item.DistanceTo(point);
            if (distance <= maxDistance) continue;

            maxPoint = item;
            maxDistance = distance;
        }

        return maxPoint;
    }

    /// <summary>
    /// Sorts elements by distance from the source element, with closest elements first.
    /// </summary>
    /// <param name="elements">The collection of elements to sort.</param>
    /// <param name="locationPoint">The reference location point for distance calculation.</param>
    /// <returns>An enumerable sorted by ascending distance from the location point.</returns>
    /// <exception cref="ArgumentNullException">Thrown when elements or locationPoint is null.</exception>
    /// <exception cref="ArgumentException">Thrown when elements collection is empty.</exception>
    public static IEnumerable<Element> SortByClosest(this IEnumerable<Element> elements, XYZ locationPoint)
    {
        elements.ThrowIfNullOrEmpty(nameof(elements));
        locationPoint.ThrowIfNull(nameof(locationPoint));

        // Elements without a location are dropped, so the result can be shorter than the input or
        // empty. OrderBy is stable, so elements at equal distance keep their input order. The
        // sorting runs only when the result is enumerated.
        return elements                                                  // Takes a collection of Revit elements
            .Select(e => new { Element = e, Point = e.TryGetLocationAsPoint() }) // Converts each element into an object containing the element itself and its location point
            .Where(x => x.Point is not null) // Removes any entries where the location point couldn’t be retrieved (e.g., non-located elements)
            .OrderBy(x => locationPoint.DistanceTo(x.Point!)) // Sorts elements by their distance from the reference location, from closest to farthest
            .Select(x => x.Element); // Extracts back just the sorted elements
    }
}
