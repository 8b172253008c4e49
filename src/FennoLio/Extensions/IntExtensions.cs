using Nice3point.Revit.Extensions;

namespace FennoLio.Extensions;

public static class IntExtensions
{
    /// <summary>
    /// Converts whole millimetres to Revit's internal feet through the double overload.
    /// </summary>
    public static double FromMillimeters(this int millimeters)
    {
        return ((double)millimeters).FromMillimeters();
    }
}
