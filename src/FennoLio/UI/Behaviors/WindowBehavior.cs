/*
 * Gives a WPF window that draws its own chrome the usual title-bar behaviour through attached
 * properties. Setting EnableCustomChrome to true on a Window hooks two events. Once the native
 * handle exists, the window's height is capped to its screen's working area and mouse handlers are
 * added. Once the window has loaded, buttons and a header bar found by name in its template get
 * click and press handlers. Per-window state for maximize, restore and drag-out-of-maximized lives
 * in a WindowData object held in a private attached property, so the static handlers can serve
 * many windows at once. A press on the header of a maximized window only arms a drag: the
 * window-level mouse-move handler performs it and the mouse-up handler disarms it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FennoLio.UI.Utils;
using Microsoft.Win32;
using System.Windows.Interop;
using System.Windows.Media;

using DrawingScreen = System.Windows.Forms.Screen;
using DrawingRectangle = System.Drawing.Rectangle;

namespace FennoLio.UI.Behaviors;
public static class WindowBehavior
{
    /// <summary>
    /// Attached property that switches the behaviour on. It defaults to false, and all the work
    /// happens in its change callback.
    /// </summary>
    public static readonly DependencyProperty EnableCustomChromeProperty =
        DependencyProperty.RegisterAttached(
            "EnableCustomChrome",
            typeof(bool),
            typeof(WindowBehavior),
            new PropertyMetadata(false, OnEnableCustomChromeChanged));

    public static bool GetEnableCustomChrome(DependencyObject obj)
    {
        return (bool)obj.GetValue(EnableCustomChromeProperty);
    }

    public static void SetEnableCustomChrome(DependencyObject obj, bool value)
    {
        obj.SetValue(EnableCustomChromeProperty, value);
    }

    private static void OnEnableCustomChromeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var window = d as Window;
        // Only a change to true on a Window subscribes. A change to false, or a value set on any
        // other element, returns without removing handlers already added.
        if (window == null || (bool)e.NewValue == false)
            return;

        // The two hooks serve different stages: Loaded comes after the template is applied, so the
        // named parts can be found, and SourceInitialized comes once the native handle exists for
        // the screen lookup.
        window.Loaded += OnWindowLoaded;
        window.SourceInitialized += OnWindowSourceInitialized;
    }

    /// <summary>
    /// Defaults to Visible and has no change callback, so setting it runs no code in this class;
    /// the same holds for the minimize and title icon properties below.
    /// </summary>
    public static readonly DependencyProperty MaximizeButtonVisibilityProperty =
        DependencyProperty.RegisterAttached(
            "MaximizeButtonVisibility",
            typeof(Visibility),
            typeof(WindowBehavior),
            new PropertyMetadata(Visibility.Visible));

    public static Visibility GetMaximizeButtonVisibility(DependencyObject obj)
    {
        return ((Visibility)(obj.GetValue(MaximizeButtonVisibilityProperty)));
    }

    public static void SetMaximizeButtonVisibility(DependencyObject obj, Visibility value)
    {
        obj.SetValue(MaximizeButtonVisibilityProperty, value);
    }
    public static readonly DependencyProperty MinimizeButtonVisibilityProperty =
        DependencyProperty.RegisterAttached(
            "MinimizeButtonVisibility",
            typeof(Visibility),
            typeof(WindowBehavior),
            new PropertyMetadata(Visibility.Visible));

    public static Visibility GetMinimizeButtonVisibility(DependencyObject obj)
    {
        return ((Visibility)(obj.GetValue(MinimizeButtonVisibilityProperty)));
    }

    public static void SetMinimizeButtonVisibility(DependencyObject obj, Visibility value)
    {
        obj.SetValue(MinimizeButtonVisibilityProperty, value);
    }
    public static readonly DependencyProperty TitleIconVisibilityProperty =
        DependencyProperty.RegisterAttached(
            "TitleIconVisibility",
            typeof(Visibility),
            typeof(WindowBehavior),
            new PropertyMetadata(Visibility.Visible));

    public static Visibility GetTitleIconVisibility(DependencyObject obj)
    {
        return ((Visibility)(obj.GetValue(TitleIconVisibilityProperty)));
    }

    public static void SetTitleIconVisibility(DependencyObject obj, Visibility value)
    {
        obj.SetValue(TitleIconVisibilityProperty, value);
    }



    // Attached property to store window data
    private static readonly DependencyProperty s_windowDataProperty =
        DependencyProperty.RegisterAttached("WindowData", typeof(WindowData), typeof(WindowBehavior), new PropertyMetadata(null));

    // Helper class to store window data
    private class WindowData
    {
        /// <summary>
        /// Set by a single press on the header while the window is not Normal. It is cleared when
        /// the drag starts or on any left-button release over the window.
        /// </summary>
        public bool IsMouseButtonDown;
        /// <summary>
        /// Press position relative to the window, in device-independent units; the drag threshold
        /// and the new Top are both measured from it.
        /// </summary>
        public System.Windows.Point MouseDownPosition;
        public System.Windows.Point PositionBeforeDrag;
        public System.Windows.Point PreviousScreenBounds;
        /// <summary>
        /// Both sizes stay 0 until the first maximize from Normal, which keeps RestoreWindow from
        /// resizing before then.
        /// </summary>
        public double HeightBeforeMaximize;
        public double WidthBeforeMaximize;
        public WindowState PreviousState;
    }

    // Helper method to get or create window data
    private static WindowData GetWindowData(System.Windows.Window window)
    {
        // Created lazily on first use and stored on the window itself, so each window has its own
        // instance.
        var data = (WindowData)window.GetValue(s_windowDataProperty);
        if (data == null)
        {
            data = new WindowData();
            window.SetValue(s_windowDataProperty, data);
        }
        return data;
    }

    private static void OnWindowSourceInitialized(object sender, EventArgs e)
    {
        var window = sender as System.Windows.Window;
        if (window == null)
            return;

        // Runs at this point because WindowInteropHelper only yields a real handle once the native
        // window source has been created.
        HandleScaling(window);
    }

    private static void OnWindowLoaded(object sender, RoutedEventArgs e)
    {
        var window = sender as System.Windows.Window;
        if (window == null)
            return;

        AttachButtonHandlers(window);
    }

    private static void HandleScaling(System.Windows.Window window)
    {
        // Prevent the window from expanding beyond the screen's working area
        var dpiScaleFactor = UIHelper.GetCurrentDPIScaleFactor();
        DrawingRectangle screenWorkingArea = DrawingScreen
            .FromHandle(new WindowInteropHelper(window).Handle)
            .WorkingArea;
        // WorkingArea is in physical pixels, so the height plus 16 is divided by the DPI scale
        // factor to get WPF units; for example, a 1040-pixel working area at a scale of 1.25 gives
        // (1040 + 16) / 1.25 = 844.8.
        window.MaxHeight = (screenWorkingArea.Height + 16) / dpiScaleFactor;
        window.SizeChanged += OnSizeChanged;
        window.StateChanged += OnStateChanged;
        // Re-applies the cap when display settings change, using whichever screen holds the window
        // at that time. The static event lets go of the window when it closes.
        EventHandler displaySettingsChanged = (s, e) => SystemEvents_DisplaySettingsChanged(window, s, e);
        SystemEvents.DisplaySettingsChanged += displaySettingsChanged;
        window.Closed += (s, e) => SystemEvents.DisplaySettingsChanged -= displaySettingsChanged;

        // handledEventsToo is true so the release clears the drag flag even when a child control
        // has already handled it. The move handler is added without it.
        window.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(OnMouseButtonUp), true);
        window.AddHandler(UIElement.MouseMoveEvent, new MouseEventHandler(OnMouseMove));
    }

    private static void AttachButtonHandlers(System.Windows.Window window)
    {
        // Without a template there are no named parts. Each part is optional: an element that is
        // missing or of another type comes back null and is skipped.
        if (window.Template == null)
            return;

        var closeButton = window.Template.FindName("CloseButton", window) as Button;
        var minimizeButton = window.Template.FindName("MinimizeButton", window) as Button;
        var maximizeButton = window.Template.FindName("MaximizeButton", window) as Button;
        var restoreButton = window.Template.FindName("RestoreButton", window) as Button;
        var headerBar = window.Template.FindName("PART_HeaderBar", window) as Grid;

        if (closeButton != null)
            closeButton.Click += (s, e) => window.Close();

        if (minimizeButton != null)
            minimizeButton.Click += (s, e) => window.WindowState = WindowState.Minimized;

        if (restoreButton != null)
            restoreButton.Click += (s, e) => RestoreWindow(window);

        if (maximizeButton != null)
            maximizeButton.Click += (s, e) => MaximizeWindow(window);

        // Add double click handlers for the titlebar
        if (headerBar != null)
            headerBar.AddHandler(UIElement.MouseLeftButtonDownEvent,
                           new MouseButtonEventHandler((s, e) => OnHeaderBarMouseLeftButtonDown(window, s, e)));

    }
    private static void OnHeaderBarMouseLeftButtonDown(System.Windows.Window window, object sender, MouseButtonEventArgs e)
    {
        // A double click toggles maximize and restore only when the window can resize. Otherwise a
        // double click matches neither branch, since its ClickCount is 2.
        if (e.ClickCount == 2 && window.ResizeMode == ResizeMode.CanResize)
        {
            if (window.WindowState == WindowState.Maximized)
                RestoreWindow(window);
            else
                MaximizeWindow(window);
        }
        else if (e.ClickCount == 1)
        {
            // DragMove is used only from the Normal state, and its exceptions are swallowed. In
            // any other state the press is just recorded, and OnMouseMove decides whether it
            // becomes a drag.
            if (window.WindowState == WindowState.Normal)
            {
                // This handles normal window dragging
                try { window.DragMove(); } catch { }
            }
            else
            {
                // Prepare for potential drag while maximized
                var data = GetWindowData(window);
                data.IsMouseButtonDown = true;
                data.MouseDownPosition = e.GetPosition(window);
            }
        }
    }
    private static void MaximizeWindow(System.Windows.Window window)
    {
        var data = GetWindowData(window);
        // The size is saved only when leaving Normal, so maximizing from another state keeps the
        // size saved earlier.
        if (window.WindowState == WindowState.Normal)
        {
            data.HeightBeforeMaximize = window.ActualHeight;
            data.WidthBeforeMaximize = window.ActualWidth;
            data.PreviousState = WindowState.Normal;
        }
        window.WindowState = WindowState.Maximized;
    }
    private static void RestoreWindow(System.Windows.Window window)
    {
        var data = GetWindowData(window);
        // The state is set to Normal before the saved size is applied, and the size is applied
        // only when both values are positive.
        window.WindowState = WindowState.Normal;


        // Restore previous size if available
        if (data.HeightBeforeMaximize > 0 && data.WidthBeforeMaximize > 0)
        {
            window.Height = data.HeightBeforeMaximize;
            window.Width = data.WidthBeforeMaximize;
        }
    }
    private static void OnMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
    {
        var window = sender as System.Windows.Window;
        if (window == null)
            return;
        var data = GetWindowData(window);
        // Drag from maximized state
        if (data.IsMouseButtonDown && window.WindowState == WindowState.Maximized && window.ResizeMode == ResizeMode.CanResize)
        {
            var mousePosition = e.GetPosition(window);
            // Subtracting two points gives a vector whose Length is the straight-line distance, so
            // a move of (3, 4) is exactly 5 and does not yet start a drag.
            var dragDistance = mousePosition - data.MouseDownPosition;

            // Only proceed with drag if we've moved a reasonable distance
            if (dragDistance.Length > 5)
            {
                // Restore window first. The cursor's screen position, in pixels, is taken before,
                // while the window still covers its screen.
                var dpiScaleFactor = UIHelper.GetCurrentDPIScaleFactor();
                // PointToScreen returns physical pixels, which is why both Left and Top below
                // divide it by the DPI scale factor.
                var screenPosition = window.PointToScreen(mousePosition);
                RestoreWindow(window);
                // Cleared before DragMove so later move events do not restore and reposition the
                // window a second time.
                data.IsMouseButtonDown = false;

                // Calculate where to position the window
                // Keep mouse at same relative position as it was in maximized window
                double horizontalRatio = mousePosition.X / window.ActualWidth;

                // Set position to keep the cursor over the same part of the window
                window.Left = screenPosition.X / dpiScaleFactor - (window.Width * horizontalRatio);
                // Left keeps the cursor at the same fraction of the width. With the cursor at 960
                // over a width of 1920 on a screen at the origin, the ratio is 0.5, so an 800-wide
                // window gets Left = 960 - 400 = 560. Top keeps the pointer as far below the top
                // edge as it was at the press.
                window.Top = screenPosition.Y / dpiScaleFactor - data.MouseDownPosition.Y;

                // Now perform the drag
                window.DragMove();
            }
        }

    }
    private static void OnMouseButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        var window = sender as System.Windows.Window;
        if (window != null)
        {
            var data = GetWindowData(window);
            // Disarms a drag armed on the header, whether or not the pointer moved far enough to
            // start it.
            data.IsMouseButtonDown = false;
        }
    }
    /// <summary>
    /// Both handlers are subscribed in HandleScaling and have empty bodies.
    /// </summary>
    private static void OnSizeChanged(object sender, SizeChangedEventArgs e) { }
    private static void OnStateChanged(object sender, EventArgs e) { }

    private static void SystemEvents_DisplaySettingsChanged(System.Windows.Window window, object sender,
    EventArgs e)
    {
        // Prevent the window from expanding beyond the screen's working area
        var dpiScaleFactor = UIHelper.GetCurrentDPIScaleFactor();
        DrawingRectangle screenWorkingArea = DrawingScreen
            .FromHandle(new WindowInteropHelper(window).Handle)
            .WorkingArea;
        // Same cap as in HandleScaling, recomputed from the current scale factor and the working
        // area of whichever screen holds the window when the settings change.
        window.MaxHeight = (screenWorkingArea.Height + 16) / dpiScaleFactor;
    }
}
