// Stand-in for Nice3point.Revit.Toolkit: External.Handlers.ActionEventHandler.
using Autodesk.Revit.UI;

namespace Nice3point.Revit.Toolkit.External.Handlers;

/// <summary>
/// Runs an action in Revit's API context. Revit runs a raised external event at its next idle
/// moment; with no Revit here, Raise runs the action at once with <see cref="Context.UiApplication"/>.
/// </summary>
public class ActionEventHandler
{
    public void Raise(Action<UIApplication> action) => action(Context.UiApplication);
}
