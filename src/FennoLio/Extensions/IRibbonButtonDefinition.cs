using System;
using System.Windows.Media.Imaging;

namespace FennoLio.Extensions;

/// <summary>
/// What RibbonHelper needs to build one ribbon button or label.
/// </summary>
public interface IRibbonButtonDefinition
{
    string Text { get; }

    Type? CommandType { get; }

    /// <summary>
    /// Null leaves the button always available.
    /// </summary>
    Type? AvailabilityType { get; }

    string? ToolTip { get; }

    BitmapImage? SmallImage { get; }

    BitmapImage? LargeImage { get; }

    string? LongDescription { get; }

    bool IsLabel { get; }

    bool HideLabelText { get; }
}
