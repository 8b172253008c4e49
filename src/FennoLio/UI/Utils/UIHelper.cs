using System;

namespace FennoLio.UI.Utils;

public static class UIHelper
{
    /// <summary>
    /// The screen scale of the desktop: pixels per device-independent unit, e.g. 1.25 at 120 DPI.
    /// </summary>
    public static double GetCurrentDPIScaleFactor()
    {
        using var graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero);
        return graphics.DpiX / 96.0;
    }
}
