// Stand-in for Nice3point.Revit.Extensions: PresentationFrameworkExtensions, helpers on WPF types.
using System.Windows;
using System.Windows.Interop;

namespace Nice3point.Revit.Extensions;

/// <summary>
/// Helpers on WPF windows.
/// </summary>
public static class PresentationFrameworkExtensions
{
    /// <summary>
    /// Shows the window modeless, owned by the native window with this handle (Revit's main window),
    /// so it stays in front of it and closes with it.
    /// </summary>
    public static void Show(this Window window, IntPtr handle)
    {
        new WindowInteropHelper(window).Owner = handle;
        window.Show();
    }
}
