using System;
using FennoLio.Core.Common.Abstractions;
using FennoLio.Views.TaskDialog;

namespace FennoLio.Views;

/// <summary>
/// Shows messages in an HGTaskDialog owned by the given window. Title, size and button
/// overrides are kept by this instance and apply to every message it shows after they are set.
/// The message text is task dialog markup, so "[123](123)" shows element 123 when clicked.
/// </summary>
public class TaskMessageService : ITaskMessageService
{
    private readonly nint? _ownerHandle;
    private readonly HiddenMessageStore _hiddenMessages = HiddenMessageStore.Default;
    private string _title = string.Empty;
    private string _titlePrefix = string.Empty;
    private int _width;
    private int _height;
    private (string Label, Action Action, string Style)? _firstButton;
    private (string Label, Action Action, string Style)? _secondButton;

    public TaskMessageService(nint? ownerHandle)
    {
        _ownerHandle = ownerHandle;
    }

    public void Error(string message, bool modeless = false, Action onClosing = null)
    {
        Show(TaskDialogType.Error, message, modeless, onClosing, false);
    }

    /// <summary>
    /// True when the user answers Yes. A modeless question returns false at once; its answer is
    /// only seen by the button actions.
    /// </summary>
    public bool Question(string message, bool modeless = false, Action onClosing = null)
    {
        return Show(TaskDialogType.Question, message, modeless, onClosing, false);
    }

    /// <summary>
    /// With showAgain, the dialog has a "Show this message again" check box. When the user
    /// clears it, later calls with showAgain and the same message show nothing.
    /// </summary>
    public void Information(string message, bool modeless = false, Action onClosing = null, bool showAgain = false)
    {
        Show(TaskDialogType.Information, message, modeless, onClosing, showAgain);
    }

    public void Warning(string message, bool modeless = false, Action onClosing = null)
    {
        Show(TaskDialogType.Warning, message, modeless, onClosing, false);
    }

    public void SetTitle(string newTitle)
    {
        _title = newTitle ?? string.Empty;
    }

    /// <summary>
    /// Put before the title, e.g. "BrivaVik - " and "Help" give "BrivaVik - Help".
    /// </summary>
    public void SetTitlePrefix(string titlePrefix)
    {
        _titlePrefix = titlePrefix ?? string.Empty;
    }

    /// <summary>
    /// Zero or less keeps the dialog's own width; the same holds for the height.
    /// </summary>
    public void SetWidth(int width)
    {
        _width = width;
    }

    public void SetHeight(int height)
    {
        _height = height;
    }

    public void SetSize(int width, int height)
    {
        SetWidth(width);
        SetHeight(height);
    }

    /// <summary>
    /// style names a button style resource, e.g. "FennoLio.SecondaryButton"; an unknown or empty
    /// name keeps the default style.
    /// </summary>
    public void OverrideFirstButton(string label, Action action, string style)
    {
        _firstButton = (label, action, style);
    }

    public void OverrideSecondButton(string label, Action action, string style)
    {
        _secondButton = (label, action, style);
    }

    private bool Show(TaskDialogType type, string message, bool modeless, Action onClosing, bool showAgain)
    {
        if (showAgain && _hiddenMessages.IsHidden(message))
        {
            return false;
        }

        var dialog = new HGTaskDialog(null, null);
        dialog.SetTitle(_titlePrefix + _title);
        dialog.SetType(type);
        if (_width > 0) dialog.SetWidth(_width);
        if (_height > 0) dialog.SetHeight(_height);
        if (_firstButton is { } first) dialog.SetFirstButton(first.Label, first.Action, first.Style);
        if (_secondButton is { } second) dialog.SetSecondButton(second.Label, second.Action, second.Style);
        dialog.MessageAppendLine(message);

        if (showAgain)
        {
            dialog.SetShowAgainOption(true);
            dialog.ExecuteOnClosing(() =>
            {
                if (!dialog.ShowAgain)
                {
                    _hiddenMessages.Hide(message);
                }
            });
        }

        if (onClosing != null)
        {
            dialog.ExecuteOnClosing(onClosing);
        }

        var ownerHandle = _ownerHandle ?? IntPtr.Zero;
        if (modeless)
        {
            dialog.ShowModeless(ownerHandle);
            return false;
        }

        return dialog.ShowModal(ownerHandle);
    }
}
