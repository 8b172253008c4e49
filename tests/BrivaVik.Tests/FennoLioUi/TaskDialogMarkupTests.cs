/*
 * Parses the shell's task dialog markup into segments.
 */
using FennoLio.Views.Shell;
using FennoLio.Views.TaskDialog;

namespace BrivaVik.Tests.FennoLioUi;

public class TaskDialogMarkupTests
{
    /// <summary>The line HGShell writes for an overwrite error, then a coloured external link.</summary>
    [Fact]
    public void MarkupGivesColouredTextLineBreaksAndElementLinks()
    {
        // A colour holds until the next %{color:...}. A link whose target is a whole number also
        // gets IntTarget, while a URL target leaves it null.
        var segments = TaskDialogMarkup.Parse("%{color:red}Errors:\n[123](123) - bad %{color:Blue}[help](http://127.0.0.1/help)\n");

        Assert.Equal(
            [
                (MarkupSegmentKind.Text, "Errors:", ShellColor.Red, (string?)null, (int?)null),
                (MarkupSegmentKind.LineBreak, "", ShellColor.Red, null, null),
                (MarkupSegmentKind.Link, "123", ShellColor.Red, "123", 123),
                (MarkupSegmentKind.Text, " - bad ", ShellColor.Red, null, null),
                (MarkupSegmentKind.Link, "help", ShellColor.Blue, "http://127.0.0.1/help", null),
            ],
            segments.Select(s => (s.Kind, s.Text, s.Color, s.Target, s.IntTarget)));
    }
}
