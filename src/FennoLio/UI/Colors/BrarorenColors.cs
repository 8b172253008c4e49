using System.Windows.Media;

namespace FennoLio.UI.Colors;

/// <summary>
/// Brand palette. Each entry takes the light-theme hex first and the dark-theme hex second, as the
/// background and text pairs show: BrarorenBgPrimary goes from near-white to near-black. Where both
/// values match, the colour does not change with the theme.
/// </summary>
public static class BrarorenColors
{
    /// <summary>
    /// These are plain public static fields, so a reassignment here is seen by every later reader.
    /// </summary>
    public static BrarorenColor BrarorenPrimary = new("#0078C3", "#0078C3");
    public static BrarorenColor BrarorenPrimaryLight = new("#1AA7FF", "#4DBAFF");
    public static BrarorenColor BrarorenSecondary = new("#FD5000", "#FD5000");
    public static BrarorenColor BrarorenSecondaryLight = new("#FF833D", "#FFA366");
    public static BrarorenColor BrarorenSecondaryDark = new("#CE3A0E", "#CE3A0E");
    public static BrarorenColor BrarorenError = new("#D00A2E", "#FF6E6E");
    public static BrarorenColor BrarorenErrorHover = new("#8A1228", "#8A1228");
    /// <summary>
    /// Same pair as BrarorenSecondary, but a separate instance, so changing one leaves the other as
    /// it is.
    /// </summary>
    public static BrarorenColor BrarorenWarning = new("#FD5000", "#FD5000");
    public static BrarorenColor BrarorenWarningHover = new("#CE3A0E", "#FFA366");
    /// <summary>
    /// Success uses the primary blue rather than a separate hue. It matches BrarorenPrimary,
    /// BrarorenBgAction and BrarorenBgButtonPrimary.
    /// </summary>
    public static BrarorenColor BrarorenSuccess = new("#0078C3", "#0078C3");
    public static BrarorenColor BrarorenSuccessHover = new("#00609C", "#00609C");
    public static BrarorenColor BrarorenDarkerAccent = new("#002841", "#002841");
    public static BrarorenColor BrarorenDarkAccent = new("#004673", "#004673");
    public static BrarorenColor BrarorenLightAccent = new("#77C9F6", "#1AA7FF");
    /// <summary>
    /// In the dark theme this "lighter" accent takes the darkest accent value, the same as
    /// BrarorenDarkerAccent and BrarorenBgHover.
    /// </summary>
    public static BrarorenColor BrarorenLighterAccent = new("#DCF0FF", "#002841");
    public static BrarorenColor BrarorenBorderNeutral = new("#AFAFAF", "#575757");
    public static BrarorenColor BrarorenBorderFullDark = new("#242424", "#E2E2E2");
    public static BrarorenColor BrarorenBorderHighlight = new("#0078C3", "#33B1FF");
    public static BrarorenColor BrarorenBorderHighlightDark = new("#004673", "#004673");
    public static BrarorenColor BrarorenBorderInactive = new("#838383", "#AFAFAF");
    public static BrarorenColor BrarorenBgPrimary = new("#F2F2F2", "#1F1D1C");
    public static BrarorenColor BrarorenBgSecondary = new("#FFFFFF", "#2A2A2A");
    public static BrarorenColor BrarorenBgDisabled = new("#E6E6E6", "#313131");
    public static BrarorenColor BrarorenBgAction = new("#0078C3", "#0078C3");
    public static BrarorenColor BrarorenBgHover = new("#DCF0FF", "#002841");
    public static BrarorenColor BrarorenBgError = new("#FBE2E7", "#4E101C");
    public static BrarorenColor BrarorenBgWarning = new("#FFECE2", "#4A2B16");
    public static BrarorenColor BrarorenBgSuccess = new("#DCF0FF", "#004673");
    public static BrarorenColor BrarorenBgButtonPrimary = new("#0078C3", "#0078C3");
    public static BrarorenColor BrarorenBgButtonPrimaryHover = new("#00609C", "#00609C");
    public static BrarorenColor BrarorenBgButtonPrimaryPressed = new("#004673", "#004673");
    public static BrarorenColor BrarorenBgButtonSecondary = new("#DFE4E6", "#212527");
    public static BrarorenColor BrarorenBgButtonSecondaryHover = new("#6C90AC", "#113753");
    public static BrarorenColor BrarorenBgButtonSecondaryPressed = new("#004673", "#004673");
    public static BrarorenColor BrarorenTextPrimary = new("#1F1D1C", "#FFFFFF");
    public static BrarorenColor BrarorenTextSecondary = new("#3D3D3D", "#C4C4C4");
    public static BrarorenColor BrarorenTextDisabled = new("#575757", "#FFFFFF");
    public static BrarorenColor BrarorenTitle = new("#1F1D1C", "#FFFFFF");
    public static BrarorenColor BrarorenTitleHighlight = new("#0078C3", "#33B1FF");
    public static BrarorenColor BrarorenButtonText = new("#FFFFFF", "#FFFFFF");
    public static BrarorenColor BrarorenButtonTextBlue = new("#0078C3", "#33B1FF");
    public static BrarorenColor BrarorenButtonTextHoverPressed = new("#00477E", "#77C9F6");
    public static BrarorenColor BrarorenButtonIcon = new("#FFFFFF", "#FFFFFF");
    public static BrarorenColor BrarorenButtonIconBlue = new("#0078C3", "#33B1FF");
    public static BrarorenColor BrarorenButtonIconHoverPressed = new("#00477E", "#77C9F6");
    public static BrarorenColor BrarorenIconPrimary = new("#0078C3", "#33B1FF");
    public static BrarorenColor BrarorenIconSecondary = new("#575757", "#FFFFFF");
    public static BrarorenColor BrarorenIconDark = new("#242424", "#E2E2E2");
    public static BrarorenColor BrarorenBgScrollbarDefault = new("#AFAFAF", "#575757");
    public static BrarorenColor BrarorenBgScrollbarPressed = new("#838383", "#3D3D3D");
    public static BrarorenColor BrarorenBgScrollbarInsideDefault = new("#E6E6E6", "#313131");
    public static BrarorenColor BrarorenBgScrollbarInsidePressed = new("#D4D4D4", "#2A2A2A");
}
