using Autodesk.Revit.UI;
using FennoLio.Core.Common.Models;
using FennoLio.Core.Extensions;
using FennoLio.UI.Extensions;
using FennoLio.UI.Utils;

namespace FennoLio.Extensions;

/// <summary>
/// Provides extension methods for setting up images on Revit <see cref="PushButton"/> UI elements.
/// </summary>
public static class PushButtonExtensions
{
    /// <summary>
    /// Sets the Small and Large images of the specified <see cref="PushButton"/> to mock images.
    /// </summary>
    /// <param name="button">The <see cref="PushButton"/> instance to set images on.</param>
    /// <returns>The updated <see cref="PushButton"/> with mock images assigned.</returns>
    /// <exception cref="ArgumentNullException">Thrown if <paramref name="button"/> is null.</exception>
    public static PushButton SetMockImages(this PushButton button)
    {
        // The null check comes first, so a null button throws before any image is loaded.
        button.ThrowIfNull(nameof(button));
        // The small mock image goes to Image and the large one to LargeImage.
        button.Image = ImageUtils.GetMockImageUri(RevitImageSize.Small).GetBitmapSource();
        button.LargeImage = ImageUtils.GetMockImageUri(RevitImageSize.Large).GetBitmapSource();
        return button;
    }

    /// <summary>
    /// Sets the ToolTipImage of the specified <see cref="PushButton"/> to the large mock image.
    /// </summary>
    /// <param name="button">The <see cref="PushButton"/> instance to set the tooltip image on.</param>
    /// <returns>The updated <see cref="PushButton"/> with the mock tooltip image assigned.</returns>
    /// <exception cref="ArgumentNullException">Thrown if <paramref name="button"/> is null.</exception>
    public static PushButton SetMockToolTipImage(this PushButton button)
    {
        button.ThrowIfNull(nameof(button));
        // The tooltip takes the large mock image, matching the size used for LargeImage.
        button.ToolTipImage = ImageUtils.GetMockImageUri(RevitImageSize.Large).GetBitmapSource();
        return button;
    }
}
