using System;
using System.IO;
using Autodesk.Revit.DB;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace FennoLio.Extensions;

public static class ApplicationExtensions
{
    /// <summary>
    /// Makes the file at path the application's shared parameter file, creating an empty file
    /// first when none exists, and opens it. oldPath receives the file that was set before, so the
    /// caller can restore it.
    /// </summary>
    public static DefinitionFile CreateOrGetSharedParametersFile(this Application application, string path, out string oldPath)
    {
        if (application is null)
        {
            throw new ArgumentNullException(nameof(application));
        }

        if (string.IsNullOrWhiteSpace(path))
        {
            throw new ArgumentException("Value cannot be null or whitespace.", nameof(path));
        }

        oldPath = application.SharedParametersFilename;

        if (!File.Exists(path))
        {
            var directory = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }

            File.WriteAllText(path, string.Empty);
        }

        application.SharedParametersFilename = path;
        return application.OpenSharedParameterFile()
               ?? throw new InvalidOperationException($"The shared parameter file '{path}' could not be opened.");
    }
}
