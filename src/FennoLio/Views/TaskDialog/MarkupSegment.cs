using FennoLio.Views.Shell;

namespace FennoLio.Views.TaskDialog;

/// <summary>
/// One piece of parsed task dialog markup: a run of text, a link or a line break, with the
/// colour in force where it stands.
/// </summary>
public class MarkupSegment
{
    public MarkupSegment(MarkupSegmentKind kind, string text, ShellColor color, string? target = null)
    {
        Kind = kind;
        Text = text;
        Color = color;
        Target = target;
    }

    public MarkupSegmentKind Kind { get; }

    public string Text { get; }

    public ShellColor Color { get; }

    /// <summary>
    /// The link target as written, for links only.
    /// </summary>
    public string? Target { get; }

    /// <summary>
    /// The target as a number when it is one, e.g. an element id: "[123](123)" gives 123.
    /// </summary>
    public int? IntTarget => int.TryParse(Target, out var value) ? value : null;
}
