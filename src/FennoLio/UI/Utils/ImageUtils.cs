using System;
using FennoLio.Core.Common.Models;
using FennoLio.Core.Extensions;

namespace FennoLio.UI.Utils;

public static class ImageUtils
{
    /// <summary>
    /// The pack URI of the blank mock icon bundled with FennoLio for the given size, e.g.
    /// Resources/Images/mock_small.png for Small.
    /// </summary>
    public static Uri GetMockImageUri(RevitImageSize size)
    {
        return new Uri($"pack://application:,,,/FennoLio;component/Resources/Images/mock{size.GetDescription()}", UriKind.Absolute);
    }
}
