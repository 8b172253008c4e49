using Semver;
using System;

namespace FennoLio.Updates;

internal static class SemVer
{
    /// <summary>
    /// True only for strictly higher precedence. Equal versions, or ones differing only in build
    /// metadata, give false. Null or empty input throws.
    /// </summary>
    internal static bool IsVersionBigger(string incoming, string current)
    {
        if (string.IsNullOrEmpty(incoming) || string.IsNullOrEmpty(current))
            throw new ArgumentException($"Version string cannot be null or empty.");

        // Parse both semantic versions with support for version prefixes
        var incomingSemVer = SemVersion.Parse(incoming, SemVersionStyles.Any, 1024);
        // Both strings use the Any style and a 1024-character limit. Text that cannot be parsed
        // throws.
        var currentSemVer = SemVersion.Parse(current, SemVersionStyles.Any, 1024);

        // Use semantic version comparison
        return incomingSemVer.ComparePrecedenceTo(currentSemVer) > 0;
    }
}
