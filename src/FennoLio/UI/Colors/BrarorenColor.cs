using System.Windows.Media;
using FennoLio.UI.Styles;

namespace FennoLio.UI.Colors;

/// <summary>
/// One palette entry: a light-theme and a dark-theme hex colour, e.g. "#0078C3". Both can be
/// changed after construction.
/// </summary>
public class BrarorenColor
{
    public BrarorenColor(string lightHex, string darkHex)
    {
        LightHex = lightHex;
        DarkHex = darkHex;
    }

    public string LightHex { get; set; }

    public string DarkHex { get; set; }

    private string GetHex(Theme theme)
    {
        return theme == Theme.Dark ? DarkHex : LightHex;
    }

    private Color GetColor(Theme theme)
    {
        return (Color)ColorConverter.ConvertFromString(GetHex(theme));
    }

    /// <summary>
    /// A new frozen brush of the theme's colour.
    /// </summary>
    public SolidColorBrush GetBrush(Theme theme)
    {
        var brush = new SolidColorBrush(GetColor(theme));
        brush.Freeze();
        return brush;
    }
}
