using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace FennoLio.Extensions.Availability;

/// <summary>
/// Keeps a ribbon button enabled in every state, with or without an open document.
/// </summary>
public class AvailableAlways : IExternalCommandAvailability
{
    public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
    {
        // Ignores the application state and the selected categories.
        return true;
    }
}
