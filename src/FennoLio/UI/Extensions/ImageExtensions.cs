using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace FennoLio.UI.Extensions;

public static class ImageExtensions
{
    /// <summary>
    /// Loads the image at the URI at once and freezes it, so it can be used on any thread.
    /// </summary>
    public static BitmapSource GetBitmapSource(this Uri uri)
    {
        var image = new BitmapImage();
        image.BeginInit();
        image.UriSource = uri;
        image.CacheOption = BitmapCacheOption.OnLoad;
        image.EndInit();
        image.Freeze();
        return image;
    }

    /// <summary>
    /// Decodes image file bytes (PNG, JPEG, ...). Null or an empty array gives null.
    /// </summary>
    public static ImageSource? ToImageSource(this byte[]? bytes)
    {
        if (bytes is null || bytes.Length == 0)
        {
            return null;
        }

        using var stream = new MemoryStream(bytes);
        var image = new BitmapImage();
        image.BeginInit();
        // OnLoad reads the whole stream before EndInit returns, so the stream can be disposed.
        image.CacheOption = BitmapCacheOption.OnLoad;
        image.StreamSource = stream;
        image.EndInit();
        image.Freeze();
        return image;
    }
}
