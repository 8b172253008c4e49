using System.Reflection;
using System.Windows;
using FennoLio.UI.Colors;

namespace FennoLio.UI.Styles;

/// <summary>
/// Puts the palette into a resource dictionary as brushes named after the BrarorenColors fields
/// (e.g. "BrarorenBgPrimary"), which WindowStyle.xaml reads as dynamic resources.
/// </summary>
public static class ThemeResources
{
    /// <summary>
    /// The theme FennoLio's windows take when they open. The add-in sets it from the user's
    /// preference.
    /// </summary>
    public static Theme Current { get; set; } = Theme.Light;

    /// <summary>
    /// Puts the brushes of the Current theme into the resources.
    /// </summary>
    public static void Apply(ResourceDictionary resources)
    {
        foreach (var field in typeof(BrarorenColors).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            if (field.GetValue(null) is BrarorenColor color)
            {
                resources[field.Name] = color.GetBrush(Current);
            }
        }
    }
}
