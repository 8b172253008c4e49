using Autodesk.Revit.DB;

namespace FennoLio.Extensions;

/// <summary>
/// Extension methods for the FilteredElementCollector class that help find elements intersecting with a target element
/// </summary>
public static class FilteredElementCollectorExtensions
{
    /// <summary>
    /// Gets elements that intersect with the specified target element using bounding box containment testing
    /// </summary>
    /// <param name="collector">The FilteredElementCollector to use for element collection</param>
    /// <param name="targetElement">The element to check for intersections with</param>
    /// <returns>An enumerable collection of elements that intersect with the target element</returns>
    /// <exception cref="ArgumentNullException">
    /// Thrown when either collector or targetElement is null
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// Thrown when the targetElement doesn't have a LocationPoint
    /// </exception>
    /// <remarks>
    /// <para>
    /// This method is particularly useful for piping workflows where you need to find elements 
    /// that are near or intersecting with a pipe element.
    /// </para>
    /// <para>
    /// The method uses BoundingBoxContainsPointFilter with the target element's location point
    /// to check for intersections. It automatically excludes the target element itself from results.
    /// </para>
    /// </remarks>
    /// <example>
    /// <code>
    /// // Example usage with a FilteredElementCollector
    /// var collector = new FilteredElementCollector(doc);
    /// var pipe = // ... get pipe element
    /// var intersectingElements = FilteredElementCollectorExtensions.GetIntersectingElements(collector, pipe);
    /// 
    /// foreach (var element in intersectingElements)
    /// {
    ///     Debug.WriteLine($"Found intersecting element: {element.Id}");
    /// }
    /// </code>
    /// </example>
    public static IEnumerable<Element> GetIntersectingElements(FilteredElementCollector collector, Element targetElement)
    {
        // Not declared as an extension method, so it must be called as a static method, as in the
        // example.
        if (collector == null)
            throw new ArgumentNullException(nameof(collector));

        if (targetElement == null)
            throw new ArgumentNullException(nameof(targetElement));

        // Get the location point from the target element
        if (targetElement.Location is not LocationPoint locationPoint)
            throw new InvalidOperationException("The targetElement does not have a LocationPoint.");

        // Create the filter using the target element's location
        var bbFilter = new BoundingBoxContainsPointFilter(locationPoint.Point);

        // Apply the filter and exclude the target element itself
        return collector
            .WherePasses(bbFilter)
            .Where(e => e.Id != targetElement.Id);
    }
}
