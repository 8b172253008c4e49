using System;
using System.Threading.Tasks;
using Autodesk.Revit.UI;
using FennoLio.Utils;
using Nice3point.Revit.Toolkit.External.Handlers;

namespace FennoLio.Extensions;

/// <summary>
/// Provides extension methods for <see cref="ActionEventHandler"/>.
/// </summary>
public static class ActionEventHandlerExtensions
{
    /// <summary>
    /// Runs a modeless window's action in Revit's API context, where model changes, picks and
    /// placement prompts are allowed. An exception reaches <see cref="SafeExternalCommand.ErrorHandler"/>,
    /// as a failing command's does, instead of Revit's UI thread.
    /// </summary>
    public static void RaiseSafe(this ActionEventHandler handler, Func<UIApplication, Task> action)
    {
        handler.Raise(async application =>
        {
            try
            {
                await action(application);
            }
            catch (Exception exception)
            {
                SafeExternalCommand.ErrorHandler?.Invoke(exception);
            }
        });
    }
}
