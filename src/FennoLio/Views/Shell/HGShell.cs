/*
 * Opens a modeless task dialog on the first write and appends each line to its message with a
 * color markup prefix. Size and type setters only store values, which are applied when the dialog
 * is created. They must therefore be called before the first WriteLine to affect it. When the
 * dialog closes, the reference is cleared, so the next write opens a new dialog with the stored
 * settings.
 */
using System;
using FennoLio.Views.TaskDialog;

namespace FennoLio.Views.Shell
{
    /// <summary>
    /// Minimal shell wrapper that exposes a consistent surface for app/view code.
    /// Delegates its output to HGTaskDialog.
    /// </summary>
    public class HGShell
    {
        /// <summary>
        /// Null until the first write, and null again after the dialog closes.
        /// </summary>
        private HGTaskDialog _dialog;
        /// <summary>
        /// Zero or a negative value keeps the 500 default set in EnsureDialog.
        /// </summary>
        private int _widthOverride;
        private int _heightOverride;
        private TaskDialogType? _typeOverride;
        private readonly string _title;
        private readonly System.IntPtr _handle;
        private readonly System.Action<int> _onIntLinkClicked;
        private readonly System.Action<object> _onLinkClicked;

        public HGShell(string title, System.IntPtr handle, Action<int> onIntLinkClicked = null, Action<object> onLinkClicked = null)
        {
            _title = title;
            _handle = handle;
            _onIntLinkClicked = onIntLinkClicked;
            _onLinkClicked = onLinkClicked;
        }

        /// <summary>
        /// Write a line to the shell with a color prefix.
        /// Internally uses HGTaskDialog's markup support.
        /// </summary>
        public void WriteLine(string line, ShellColor color = ShellColor.Black)
        {
            EnsureDialog();
            // Any color without its own case falls back to black.
            var colorName = color switch
            {
                ShellColor.Red => "red",
                ShellColor.Green => "green",
                ShellColor.Blue => "blue",
                ShellColor.Yellow => "yellow",
                ShellColor.Black => "black",
                _ => "black"
            };
            // Red with "done" gives "%{color:red}done\n"; the doubled braces produce literal
            // braces.
            var markup = $"%{{color:{colorName}}}" + line + "\n";
            _dialog?.MessageAppendLine(markup);
        }

        public void SetHeight(int height)
        {
            _heightOverride = height;
        }

        public void SetWidth(int width)
        {
            _widthOverride = width;
        }

        public void SetDialogType(TaskDialogType type)
        {
            _typeOverride = type;
        }

        private void EnsureDialog()
        {
            if (_dialog == null)
            {
                _dialog = new HGTaskDialog(_onIntLinkClicked, _onLinkClicked)
                {
                    Height = 500, Width = 500
                };

                _dialog.SetTitle(_title);
                if (_heightOverride > 0) _dialog.SetHeight(_heightOverride);
                if (_widthOverride > 0) _dialog.SetWidth(_widthOverride);
                if (_typeOverride.HasValue) _dialog.SetType(_typeOverride.Value);

                // Clearing the field on close lets EnsureDialog build a fresh dialog on the next
                // write.
                _dialog.ExecuteOnClosing(() => { _dialog = null; });
                _dialog.ShowModeless(_handle);
            }
        }
    }
}
