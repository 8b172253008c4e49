namespace FennoLio.UI.Styles;

/// <summary>
/// The colour theme of FennoLio's windows. Each BrarorenColor holds one hex value per theme.
/// </summary>
public enum Theme
{
    Light,
    Dark
}
