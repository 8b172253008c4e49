// Stand-in for Nice3point.Revit.Toolkit: Context, the add-in's view of the running Revit session.
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Nice3point.Revit.Toolkit;

/// <summary>
/// The running Revit session. The real library fills it from Revit itself; here the tests set
/// <see cref="UiControlledApplication"/> and <see cref="UiApplication"/>, and the active UI
/// document and document follow from the latter.
/// </summary>
public static class Context
{
    /// <summary>
    /// The application handed to the add-in at start-up: ribbon and dockable panes.
    /// </summary>
    public static UIControlledApplication UiControlledApplication { get; set; }

    /// <summary>
    /// The running application: main window handle and the active UI document.
    /// </summary>
    public static UIApplication UiApplication { get; set; }

    /// <summary>
    /// The UI document of the active view, or null when no application is set or no document is open.
    /// </summary>
    public static UIDocument? ActiveUiDocument => UiApplication?.ActiveUIDocument;

    /// <summary>
    /// The document of <see cref="ActiveUiDocument"/>, or null when there is none.
    /// </summary>
    public static Document? ActiveDocument => ActiveUiDocument?.Document;
}
