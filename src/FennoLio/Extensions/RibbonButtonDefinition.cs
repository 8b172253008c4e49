using System;
using System.Windows.Media.Imaging;

namespace FennoLio.Extensions;

/// <summary>
/// Represents a flexible definition of a ribbon button, encapsulating all necessary properties
/// required to create a <see cref="Autodesk.Revit.UI.PushButtonData"/> instance.
/// </summary>
public partial class RibbonButtonDefinition : IRibbonButtonDefinition
{
    /// <summary>
    /// Gets or sets the text displayed on the button.
    /// </summary>
    public string Text { get; set; }

    /// <summary>
    /// Gets or sets the type associated with the ribbon button's command.
    /// </summary>
    public Type? CommandType { get; set; }

    /// <summary>
    /// Gets or sets the type associated with the ribbon button's availability.
    /// </summary>
    public Type? AvailabilityType { get; set; }

    /// <summary>
    /// Gets or sets the tooltip text shown when hovering over the ribbon button.
    /// </summary>
    public string? ToolTip { get; set; }

    /// <summary>
    /// Gets or sets the bitmap image for the button's icon.
    /// </summary>
    public BitmapImage? SmallImage { get; set; }

    /// <summary>
    /// Gets or sets the large bitmap image for the button's icon, used for larger displays.
    /// </summary>
    public BitmapImage? LargeImage { get; set; }

    /// <summary>
    /// Gets or sets the longer description for the ribbon button, providing additional details.
    /// </summary>
    public string? LongDescription { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the button should be treated as a label in the ribbon panel.
    /// </summary>
    public bool IsLabel { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the label text should be hidden.
    /// </summary>
    public bool HideLabelText { get; set; }
}
