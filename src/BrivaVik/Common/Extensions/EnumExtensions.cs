using BrivaVik.Common.Attributes;
using System;
using System.Linq;

namespace BrivaVik.Common.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="Enum"/>
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// Returns the tooltip attribute value of the enum constant.
        /// </summary>
        public static string GetTooltip(this Enum value)
        {
            // Returns empty when the value matches no single named constant, such as an undefined
            // number, or when the constant has no TooltipAttribute.
            var enumType = value.GetType();
            var name = Enum.GetName(enumType, value);
            if (string.IsNullOrWhiteSpace(name)) return string.Empty;

            return enumType.GetField(name)?
                .GetCustomAttributes(typeof(TooltipAttribute), false)
                .OfType<TooltipAttribute>()
                .FirstOrDefault()?
                .Tooltip ?? string.Empty;
        }
    }
}
