/*
 * Looks up groups by name in a shared parameter file and creates a group if it is missing. Null
 * files and blank names are rejected up front.
 */
using Autodesk.Revit.DB;

namespace FennoLio.Extensions;

public static class DefinitionFileExtensions
{
    public static DefinitionGroup CreateOrGetGroup(this DefinitionFile definitionFile, string groupName)
    {
        if (definitionFile == null)
        {
            throw new ArgumentNullException(nameof(definitionFile));
        }

        if (string.IsNullOrWhiteSpace(groupName))
        {
            throw new ArgumentException("Value cannot be null or whitespace.", nameof(groupName));
        }

        // The Groups indexer returns null for an unknown name, which triggers creation. A second
        // call with the same name therefore returns the group created by the first call.
        return definitionFile.Groups[groupName] ?? definitionFile.Groups.Create(groupName);
    }

    public static bool GroupExists(this DefinitionFile definitionFile, string groupName)
    {
        if (definitionFile == null)
        {
            throw new ArgumentNullException(nameof(definitionFile));
        }

        if (string.IsNullOrWhiteSpace(groupName))
        {
            throw new ArgumentException("Value cannot be null or whitespace.", nameof(groupName));
        }

        return definitionFile.Groups[groupName] != null;
    }
}
