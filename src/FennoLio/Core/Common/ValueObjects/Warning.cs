/*
 * Lists warnings, each with its user-facing text held in a Description attribute.
 */
using System.ComponentModel;

namespace FennoLio.Core.Common.ValueObjects;

public enum Warning
{
    [Description("Due to a Revit limitation, the cable tray size cannot be less than 25 mm.")]
    SmallSection
}
