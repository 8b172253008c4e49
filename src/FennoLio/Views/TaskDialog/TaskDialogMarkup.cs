using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using FennoLio.Views.Shell;

namespace FennoLio.Views.TaskDialog;

/// <summary>
/// Parses the markup of HGTaskDialog. "%{color:red}" sets the colour of the text after it, up to
/// the next colour mark; "[text](target)" is a link; each newline is a line break. Unknown colour
/// names give black. One trailing newline only ends the line and gives no break.
/// </summary>
public static class TaskDialogMarkup
{
    private static readonly Regex s_token = new(
        @"%\{color:(?<color>[^}]*)\}|\[(?<text>[^\]]*)\]\((?<target>[^)]*)\)|\r?\n",
        RegexOptions.Compiled);

    public static IReadOnlyList<MarkupSegment> Parse(string markup)
    {
        var segments = new List<MarkupSegment>();
        if (string.IsNullOrEmpty(markup))
        {
            return segments;
        }

        if (markup.EndsWith("\r\n", StringComparison.Ordinal))
        {
            markup = markup[..^2];
        }
        else if (markup.EndsWith('\n'))
        {
            markup = markup[..^1];
        }

        var color = ShellColor.Black;
        var position = 0;
        foreach (Match match in s_token.Matches(markup))
        {
            if (match.Index > position)
            {
                segments.Add(new MarkupSegment(MarkupSegmentKind.Text, markup[position..match.Index], color));
            }

            if (match.Groups["color"].Success)
            {
                color = ParseColor(match.Groups["color"].Value);
            }
            else if (match.Groups["target"].Success)
            {
                segments.Add(new MarkupSegment(MarkupSegmentKind.Link, match.Groups["text"].Value, color, match.Groups["target"].Value));
            }
            else
            {
                segments.Add(new MarkupSegment(MarkupSegmentKind.LineBreak, string.Empty, color));
            }

            position = match.Index + match.Length;
        }

        if (position < markup.Length)
        {
            segments.Add(new MarkupSegment(MarkupSegmentKind.Text, markup[position..], color));
        }

        return segments;
    }

    private static ShellColor ParseColor(string name)
    {
        return Enum.TryParse<ShellColor>(name.Trim(), true, out var color) && Enum.IsDefined(color)
            ? color
            : ShellColor.Black;
    }
}
