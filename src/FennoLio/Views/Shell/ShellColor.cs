namespace FennoLio.Views.Shell;

/// <summary>
/// Text colours of the shell. Each name is also the colour name of the markup, e.g.
/// "%{color:red}".
/// </summary>
public enum ShellColor
{
    Red,
    Green,
    Blue,
    Yellow,
    Black
}
