using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace FennoLio.Utils;

/// <summary>
/// Base of the add-in's commands. Execute fills UiDocument, Document and ActiveView from the
/// running Revit session and then runs SafeExecute, so an exception ends the command as Failed
/// instead of reaching Revit. On purpose there is no member named Application, so commands can
/// name the add-in's own Application class.
/// </summary>
public abstract class SafeExternalCommand : IExternalCommand
{
    /// <summary>
    /// Receives every exception a command throws. Set once at startup, for example to show an
    /// error window; null leaves only Revit's own failure message.
    /// </summary>
    public static Action<Exception>? ErrorHandler { get; set; }

    /// <summary>
    /// Null when no document is open.
    /// </summary>
    public UIDocument UiDocument { get; private set; }

    public Document Document { get; private set; }

    public View ActiveView { get; private set; }

    public abstract void SafeExecute();

    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        UiDocument = commandData.Application.ActiveUIDocument;
        Document = UiDocument?.Document;
        ActiveView = Document?.ActiveView;

        try
        {
            SafeExecute();
            return Result.Succeeded;
        }
        catch (Exception exception)
        {
            ErrorHandler?.Invoke(exception);
            message = exception.Message;
            return Result.Failed;
        }
    }
}
