/*
 * Formats an assembly's version number as text of three or four parts.
 */
using System;
using System.Reflection;

namespace FennoLio.Core.Extensions
{
    public static class AssemblyExtensions
    {
        /// <summary>
        /// The assembly version as "Major.Minor.Build", or "Major.Minor.Build.Revision" with
        /// includeRevision; for example 1.4.2.0 gives "1.4.2".
        /// </summary>
        public static string GetVersion(this Assembly assembly, bool includeRevision)
        {
            if (assembly is null)
            {
                throw new ArgumentNullException(nameof(assembly));
            }

            // Version can be null, so a missing version throws rather than yielding empty text.
            var version = assembly.GetName().Version
                          ?? throw new InvalidOperationException($"Assembly '{assembly.GetName().Name}' has no version.");

            return version.ToString(includeRevision ? 4 : 3);
        }
    }
}
