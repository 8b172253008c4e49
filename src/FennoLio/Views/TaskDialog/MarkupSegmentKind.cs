/*
 * Kinds of parsed markup piece: plain text, link, or line break.
 */
namespace FennoLio.Views.TaskDialog;

public enum MarkupSegmentKind
{
    Text,
    Link,
    LineBreak
}
