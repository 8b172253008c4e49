/*
 * Holds a settable tooltip string that EnumExtensions.GetTooltip reads back from the field of an
 * enum constant.
 */
using System;

namespace BrivaVik.Common.Attributes
{
    /// <summary>
    /// Represents tooltip.
    /// </summary>
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
            Tooltip = tooltip;
        }


        public string Tooltip { get; set; }
    }
}
