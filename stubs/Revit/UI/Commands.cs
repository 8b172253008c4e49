// Stand-in for the Revit API (RevitAPIUI.dll): external commands, applications and command availability.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI;

/// <summary>The outcome of a command or of an application's start and stop.</summary>
public enum Result
{
    Failed,
    Succeeded
}

/// <summary>What Revit hands a command: the running UI application.</summary>
public class ExternalCommandData
{
    public ExternalCommandData(UIApplication application) => Application = application;

    public UIApplication Application { get; }
}

/// <summary>A command run from a ribbon button.</summary>
public interface IExternalCommand
{
    Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
}

/// <summary>An add-in started and stopped with Revit.</summary>
public interface IExternalApplication
{
    Result OnStartup(UIControlledApplication application);

    Result OnShutdown(UIControlledApplication application);
}

/// <summary>Decides whether a command's button is enabled.</summary>
public interface IExternalCommandAvailability
{
    bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories);
}
