namespace FennoLio.Views.TaskDialog;

/// <summary>
/// Kind of task dialog: it sets the icon and, for Question, the Yes and No buttons.
/// </summary>
public enum TaskDialogType
{
    Information,
    Warning,
    Error,
    Question
}
