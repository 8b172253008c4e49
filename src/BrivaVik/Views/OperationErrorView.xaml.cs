using System.Windows;
using System.Windows.Documents;
using FennoLio.Extensions;
using FennoLio.UI.Styles;
using FennoLio.Views.Shell;
using FennoLio.Views.Shell.Extentions;
using FennoLio.Views.TaskDialog;
using BrivaVik.Features.Reporting;

namespace BrivaVik.Views;

/// <summary>
/// Shows the errors of one operation grouped by code: for each code its heading in the code's
/// colour, one paragraph per error, and its footer. Element ids written as "[id](id)" become links
/// that select and show the element in the active view.
/// </summary>
public partial class OperationErrorView : Window
{
    public OperationErrorView(IReadOnlyList<OperationError> errors,
        IReadOnlyDictionary<OperationErrorCode, ErrorCodeDescriptor> descriptors)
    {
        InitializeComponent();
        ThemeResources.Apply(Resources);

        foreach (var group in errors.GroupBy(e => e.Code))
        {
            // A code without a descriptor is still listed, under its name, with its element links.
            if (!descriptors.TryGetValue(group.Key, out var descriptor))
            {
                AppendParagraph(group.Key.ToString(), ShellColor.Black, FontWeights.SemiBold);
                foreach (var error in group)
                {
                    AppendParagraph(string.Join(", ", error.ElementIds.Select(id => $"[{id}]({id})")), ShellColor.Black, FontWeights.Normal);
                }
                continue;
            }

            AppendParagraph(descriptor.Heading, descriptor.Color, FontWeights.SemiBold);
            foreach (var error in group)
            {
                AppendParagraph(descriptor.FormatLine(error), ShellColor.Black, FontWeights.Normal);
            }
            AppendParagraph(descriptor.Footer, descriptor.Color, FontWeights.Normal);
        }
    }

    private void AppendParagraph(string markup, ShellColor color, FontWeight fontWeight)
    {
        var paragraph = new Paragraph { FontWeight = fontWeight };
        // Black stays the theme's text colour, so it is readable in the dark theme too.
        if (color != ShellColor.Black)
        {
            paragraph.Foreground = color.ToBrush();
        }

        foreach (var segment in TaskDialogMarkup.Parse(markup))
        {
            paragraph.Inlines.Add(segment.Kind switch
            {
                MarkupSegmentKind.LineBreak => new LineBreak(),
                MarkupSegmentKind.Link when segment.IntTarget is int id => CreateElementLink(segment.Text, id),
                _ => new Run(segment.Text)
            });
        }

        ErrorsDocument.Blocks.Add(paragraph);
    }

    private static Hyperlink CreateElementLink(string text, int elementId)
    {
        var link = new Hyperlink(new Run(text));
        link.Click += (_, _) => UIDocumentExtension.TryShowElementInActiveView(elementId);
        return link;
    }

    private void CloseButton_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }
}
