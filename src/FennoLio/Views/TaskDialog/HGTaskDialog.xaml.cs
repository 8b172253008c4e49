using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using FennoLio.Extensions;
using FennoLio.UI.Styles;
using FennoLio.UI.Utils;
using FennoLio.Views.Shell;
using FennoLio.Views.Shell.Extentions;

namespace FennoLio.Views.TaskDialog;

/// <summary>
/// Task-dialog style window. The message is built from markup lines (see TaskDialogMarkup):
/// coloured text, and links. A link with a number target, such as an element id "[123](123)",
/// calls onIntLinkClicked, or shows that element in Revit's active view when none is given. Any
/// other link calls onLinkClicked, and stays plain text when none is given.
/// </summary>
public partial class HGTaskDialog : Window
{
    private readonly Action<int> _onIntLinkClicked;
    private readonly Action<object>? _onLinkClicked;
    private Action? _firstButtonAction;
    private Action? _secondButtonAction;
    private bool _result;

    public HGTaskDialog(Action<int> onIntLinkClicked, Action<object> onLinkClicked)
    {
        InitializeComponent();
        ThemeResources.Apply(Resources);
        _onIntLinkClicked = onIntLinkClicked ?? UIDocumentExtension.TryShowElementInActiveView;
        _onLinkClicked = onLinkClicked;
    }

    /// <summary>
    /// The state of the "Show this message again" check box; true while it is hidden.
    /// </summary>
    public bool ShowAgain => ShowAgainCheckBox.IsChecked == true;

    public void SetTitle(string title)
    {
        Title = title;
    }

    public void SetHeight(int height)
    {
        Height = height;
    }

    public void SetWidth(int width)
    {
        Width = width;
    }

    /// <summary>
    /// Sets the icon. Question shows Yes and No; the other types show OK.
    /// </summary>
    public void SetType(TaskDialogType type)
    {
        var (glyph, colorKey) = type switch
        {
            TaskDialogType.Warning => ("!", "BrarorenWarning"),
            TaskDialogType.Error => ("×", "BrarorenError"),
            TaskDialogType.Question => ("?", "BrarorenPrimary"),
            _ => ("i", "BrarorenPrimary")
        };
        IconText.Text = glyph;
        IconBorder.SetResourceReference(Border.BackgroundProperty, colorKey);

        if (type == TaskDialogType.Question)
        {
            FirstButton.Content = "Yes";
            SecondButton.Content = "No";
            SecondButton.Visibility = Visibility.Visible;
        }
        else
        {
            FirstButton.Content = "OK";
            SecondButton.Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Replaces the label of the first button, runs action before the dialog closes, and applies
    /// the style resource named by style when there is one.
    /// </summary>
    public void SetFirstButton(string label, Action? action, string? style)
    {
        _firstButtonAction = action;
        SetButton(FirstButton, label, style);
    }

    /// <summary>
    /// As SetFirstButton, and shows the second button.
    /// </summary>
    public void SetSecondButton(string label, Action? action, string? style)
    {
        _secondButtonAction = action;
        SetButton(SecondButton, label, style);
        SecondButton.Visibility = Visibility.Visible;
    }

    public void SetShowAgainOption(bool visible)
    {
        ShowAgainCheckBox.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
    }

    public void ExecuteOnClosing(Action action)
    {
        Closing += (_, _) => action();
    }

    public void ShowModeless(IntPtr ownerHandle)
    {
        WindowController.Show(this, ownerHandle);
    }

    /// <summary>
    /// Shows the dialog modal. True when it was closed with the first button.
    /// </summary>
    public bool ShowModal(IntPtr ownerHandle)
    {
        WindowController.ShowDialog(this, ownerHandle);
        return _result;
    }

    /// <summary>
    /// Appends the markup as a new paragraph.
    /// </summary>
    public void MessageAppendLine(string markup)
    {
        var paragraph = new Paragraph { Margin = new Thickness(0) };
        foreach (var segment in TaskDialogMarkup.Parse(markup))
        {
            paragraph.Inlines.Add(CreateInline(segment));
        }

        MessageDocument.Blocks.Add(paragraph);
    }

    private Inline CreateInline(MarkupSegment segment)
    {
        if (segment.Kind == MarkupSegmentKind.LineBreak)
        {
            return new LineBreak();
        }

        var run = new Run(segment.Text);
        Inline inline = run;
        if (segment.Kind == MarkupSegmentKind.Link && (segment.IntTarget is not null || _onLinkClicked is not null))
        {
            var link = new Hyperlink(run);
            link.Click += (_, _) => OnLinkClicked(segment);
            inline = link;
        }

        // Black is the theme's text colour, so it stays readable in the dark theme.
        if (segment.Color != ShellColor.Black)
        {
            inline.Foreground = segment.Color.ToBrush();
        }

        return inline;
    }

    private void OnLinkClicked(MarkupSegment segment)
    {
        if (segment.IntTarget is int id)
        {
            _onIntLinkClicked(id);
        }
        else
        {
            _onLinkClicked?.Invoke(segment.Target!);
        }
    }

    private void SetButton(Button button, string label, string? style)
    {
        button.Content = label;
        if (!string.IsNullOrEmpty(style) && TryFindResource(style) is Style buttonStyle)
        {
            button.Style = buttonStyle;
        }
    }

    private void FirstButton_Click(object sender, RoutedEventArgs e)
    {
        _result = true;
        _firstButtonAction?.Invoke();
        Close();
    }

    private void SecondButton_Click(object sender, RoutedEventArgs e)
    {
        _result = false;
        _secondButtonAction?.Invoke();
        Close();
    }
}
