using Autodesk.Revit.UI;
using FennoLio.Core.Common.Models;
using FennoLio.UI.Extensions;
using FennoLio.UI.Utils;

namespace FennoLio.Extensions;

/// <summary>
/// Provides extension methods for Revit <see cref="RibbonItemData"/> objects.
/// </summary>
public static class RibbonItemDataExtensions
{
    /// <summary>
    /// Sets the <c>ToolTipImage</c> property to the large mock image.
    /// </summary>
    /// <param name="itemData">The Revit <see cref="RibbonItemData"/> instance.</param>
    /// <returns>The same <see cref="RibbonItemData"/> instance with updated ToolTipImage.</returns>
    public static RibbonItemData SetMockToolTipImage(this RibbonItemData itemData)
    {
        // No null check: a null itemData fails only when the property is set, after the image has
        // already been loaded.
        var toolTipImage = ImageUtils
            .GetMockImageUri(RevitImageSize.Large)
            .GetBitmapSource();

        itemData.ToolTipImage = toolTipImage;

        return itemData;
    }

    /// <summary>
    /// Sets the <c>Image</c> property to the small mock image.
    /// </summary>
    /// <param name="itemData">The Revit <see cref="RibbonItemData"/> instance.</param>
    /// <returns>The same <see cref="RibbonItemData"/> instance with updated Image.</returns>
    public static RibbonItemData SetMockImage(this RibbonItemData itemData)
    {
        var image = ImageUtils
            .GetMockImageUri(RevitImageSize.Small)
            .GetBitmapSource();

        // Only these three data types are handled. Any other RibbonItemData throws, so callers
        // must pass one of them.
        switch (itemData)
        {
            case PushButtonData pushButtonData:
                pushButtonData.Image = image;
                break;
            case SplitButtonData splitButtonData:
                splitButtonData.Image = image;
                break;
            case ComboBoxData comboBoxData:
                comboBoxData.Image = image;
                break;
            default:
                // The image has already been loaded by the time this throws, but nothing on
                // itemData has been changed.
                throw new InvalidOperationException(
                    "Unsupported RibbonItemData type for SetMockImage. Expected PushButtonData, SplitButtonData, or ComboBoxData.");
        }
        return itemData;
    }
}
