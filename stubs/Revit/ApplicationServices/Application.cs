// Stand-in for the Revit API (RevitAPI.dll): Autodesk.Revit.ApplicationServices.Application, the Revit session.
using System.IO;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices;

/// <summary>The session: the shared parameter file in use.</summary>
public class Application
{
    private readonly Dictionary<string, DefinitionFile> _definitionFiles = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>The path of the shared parameter file.</summary>
    public string SharedParametersFilename { get; set; } = string.Empty;

    /// <summary>
    /// Opens the shared parameter file named by <see cref="SharedParametersFilename"/>; null when it
    /// does not exist. The session keeps what was added to each file.
    /// </summary>
    public DefinitionFile OpenSharedParameterFile()
    {
        if (string.IsNullOrEmpty(SharedParametersFilename) || !File.Exists(SharedParametersFilename))
            return null;
        var path = Path.GetFullPath(SharedParametersFilename);
        if (!_definitionFiles.TryGetValue(path, out var file))
            _definitionFiles[path] = file = new DefinitionFile();
        return file;
    }
}
