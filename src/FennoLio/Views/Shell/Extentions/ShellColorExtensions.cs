using System.Windows.Media;

namespace FennoLio.Views.Shell.Extentions;

public static class ShellColorExtensions
{
    /// <summary>
    /// The WPF brush of the same name, e.g. Brushes.Red for ShellColor.Red.
    /// </summary>
    public static Brush ToBrush(this ShellColor color)
    {
        return color switch
        {
            ShellColor.Red => Brushes.Red,
            ShellColor.Green => Brushes.Green,
            ShellColor.Blue => Brushes.Blue,
            ShellColor.Yellow => Brushes.Yellow,
            _ => Brushes.Black
        };
    }
}
