/*
 * String extensions for files on disk: reading the Version element of a project file, listing
 * files at most one directory level deep, and checking that a path exists locally. The array
 * overload of IsPathValid needs every entry to pass the single-path check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace FennoLio.Core.Extensions
{
    public static class PathExtensions
    {
        public static string CsprojGetVersion(this string csprojPath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(csprojPath);

            // The XPath uses no namespace, so it matches only a Project element without a default
            // XML namespace. The first Version under any PropertyGroup wins.
            var versionNode = doc.SelectSingleNode("//Project/PropertyGroup/Version")?.InnerText;

            if (versionNode is null)
                throw new ArgumentNullException(nameof(versionNode), "Version node not found in the csproj file.");

            return versionNode;
        }

        public static List<string> GetFilesFromDirectory(this string directoryPath, bool includeSubdirectories = false, string filter = "")
        {
            List<string> files = string.IsNullOrWhiteSpace(filter)
                ? [.. Directory.GetFiles(directoryPath)]
                : [.. Directory.GetFiles(directoryPath, filter)];

            // Only immediate subdirectories are scanned, not deeper levels. The filter uses
            // Directory.GetFiles wildcard syntax, such as *.txt.
            if (includeSubdirectories is true)
            {
                foreach (var dir in Directory.GetDirectories(directoryPath))
                {
                    List<string> subFiles = string.IsNullOrWhiteSpace(filter)
                        ? [.. Directory.GetFiles(dir)]
                        : [.. Directory.GetFiles(dir, filter)];

                    if (subFiles.Count > 0)
                        files.AddRange(subFiles);
                }
            }

            return files;
        }

        public static bool IsPathValid(this string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                return false;

            if (!File.Exists(path) && !Directory.Exists(path))
                return false;

            // A rooted local path such as C:\data parses as a file Uri with IsLoopback true. A
            // relative path fails to parse, and a UNC path on another host is not loopback, so
            // both return false.
            var isUri = Uri.TryCreate(path, UriKind.Absolute, out var uri);
            var attributes = File.GetAttributes(path);

            if (attributes.HasFlag(FileAttributes.Directory))
                return isUri && uri?.IsLoopback == true && Directory.Exists(path);
            else
                return isUri && uri?.IsLoopback == true && File.Exists(path);
        }

        public static bool IsPathValid(this string[] paths)
        {
            if (paths is null || paths.Length == 0)
                return false;

            foreach (var path in paths)
            {
                if (!path.IsPathValid())
                    return false;
            }

            return true;
        }
    }
}
