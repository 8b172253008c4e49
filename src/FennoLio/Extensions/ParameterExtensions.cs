using Autodesk.Revit.DB;

namespace FennoLio.Extensions;

/// <summary>
/// Provides extension methods for working with Revit parameters
/// </summary>
public static class ParameterExtensions
{
    /// <summary>
    /// Determines if a parameter is a project parameter
    /// </summary>
    /// <param name="parameter">The Revit parameter to check</param>
    /// <returns>True if the parameter is a project parameter; otherwise, false</returns>
    public static bool IsProjectParameter(this Parameter parameter)
    {
        var doc = parameter.Element.Document;
        if (doc == null)
            throw new NullReferenceException(nameof(doc));

        // family documents have no project parameters
        if (doc.IsFamilyDocument) return false;

        var parameterBindings = doc.ParameterBindings;
        // Checking IsEmpty first skips the Contains lookup on a document with no bindings. The
        // lookup is by the parameter's definition, not by the parameter itself.
        return !parameterBindings.IsEmpty && parameterBindings.Contains(parameter.Definition);
    }
}
