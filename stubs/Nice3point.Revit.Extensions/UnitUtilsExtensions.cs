// Stand-in for Nice3point.Revit.Extensions: UnitUtilsExtensions, conversions to and from Revit's internal units.
namespace Nice3point.Revit.Extensions;

/// <summary>
/// Converts between display units and Revit's internal units: decimal feet for lengths, radians for
/// angles.
/// </summary>
public static class UnitUtilsExtensions
{
    private const double MillimetersPerFoot = 304.8;
    private const double MetersPerFoot = 0.3048;

    /// <summary>
    /// Millimetres to internal feet.
    /// </summary>
    public static double FromMillimeters(this double millimeters) => millimeters / MillimetersPerFoot;

    /// <summary>
    /// Internal feet to millimetres.
    /// </summary>
    public static double ToMillimeters(this double feet) => feet * MillimetersPerFoot;

    /// <summary>
    /// Metres to internal feet.
    /// </summary>
    public static double FromMeters(this double meters) => meters / MetersPerFoot;

    /// <summary>
    /// Internal radians to degrees.
    /// </summary>
    public static double ToDegrees(this double radians) => radians * 180 / Math.PI;
}
