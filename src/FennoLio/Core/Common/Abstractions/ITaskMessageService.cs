using System;

namespace FennoLio.Core.Common.Abstractions;

public interface ITaskMessageService
{
    /// <summary>
    /// modeless defaults to false, so messages stay modal unless asked otherwise. onClosing is
    /// optional.
    /// </summary>
    void Error(string message, bool modeless = false, Action onClosing = null);
    /// <summary>
    /// Only Question returns a result. The other message kinds return nothing.
    /// </summary>
    bool Question(string message, bool modeless = false, Action onClosing = null);
    /// <summary>
    /// With showAgain, such as for What's New after an update, the dialog lets the user choose
    /// whether this message is shown again. It defaults to false.
    /// </summary>
    void Information(string message, bool modeless = false, Action onClosing = null, bool showAgain = false);
    void Warning(string message, bool modeless = false, Action onClosing = null);
    void SetTitle(string newTitle);
    void SetTitlePrefix(string titlePrefix);
    void SetWidth(int width);
    void SetHeight(int height);
    void SetSize(int width, int height);
    void OverrideFirstButton(string label, Action action, string style);
    void OverrideSecondButton(string label, Action action, string style);
}
