using System;
using System.Windows;
using System.Windows.Interop;

namespace FennoLio.UI.Utils;

/// <summary>
/// Shows WPF windows owned by a native window, such as Revit's main window, so they stay in
/// front of it and close with it.
/// </summary>
public static class WindowController
{
    /// <summary>
    /// Shows the window modeless. A zero handle shows it without an owner.
    /// </summary>
    public static void Show(Window window, IntPtr ownerHandle)
    {
        SetOwner(window, ownerHandle);
        window.Show();
    }

    /// <summary>
    /// Shows the window modal and returns its dialog result.
    /// </summary>
    public static bool? ShowDialog(Window window, IntPtr ownerHandle)
    {
        SetOwner(window, ownerHandle);
        return window.ShowDialog();
    }

    private static void SetOwner(Window window, IntPtr ownerHandle)
    {
        if (ownerHandle != IntPtr.Zero)
        {
            new WindowInteropHelper(window).Owner = ownerHandle;
        }
    }
}
