// Stand-in for Nice3point.Revit.Extensions: SystemExtensions, helpers on BCL types.
namespace Nice3point.Revit.Extensions;

/// <summary>
/// Helpers on numbers and strings.
/// </summary>
public static class SystemExtensions
{
    private const double Tolerance = 1e-9;

    /// <summary>
    /// True when the two numbers differ by less than 1e-9.
    /// </summary>
    public static bool IsAlmostEqual(this double source, double value) => Math.Abs(source - value) < Tolerance;

    /// <summary>
    /// <see cref="string.IsNullOrWhiteSpace"/> as an extension, so it reads on a null string too.
    /// </summary>
    public static bool IsNullOrWhiteSpace(this string? source) => string.IsNullOrWhiteSpace(source);
}
