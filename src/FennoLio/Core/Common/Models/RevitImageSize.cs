/*
 * Tags each image size with a file-name suffix, held in a Description attribute.
 */
using System.ComponentModel;

namespace FennoLio.Core.Common.Models;

public enum RevitImageSize
{
    [Description("_small.png")] Small,

    [Description("_large.png")] Large
}
