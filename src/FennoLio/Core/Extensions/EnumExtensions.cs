/*
 * Reflection helpers that read attributes from the field behind an enum value. Enum.GetName picks
 * the field, and the attribute's text is returned, or string.Empty when the value has no named
 * field or the attribute is missing. GetLanguageCulture and GetLanguageRvtKey both route through
 * the private GetEnumAttribute with a selector on LanguageCultureAttribute. GetDescription and
 * GetParameterName do the same lookup inline. EqualsToOther and GetValues work on values rather
 * than attributes.
 */
using FennoLio.Core.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace FennoLio.Core.Extensions
{
    public static class EnumExtensions
    {
        public static string? GetDescription(this Enum value)
        {
            var type = value.GetType();
            // For a combined flags value, or a number with no matching member, GetName returns
            // null, which the next check turns into an empty string.
            var name = Enum.GetName(type, value);

            if (string.IsNullOrWhiteSpace(name))
                return string.Empty;

            return type.GetField(name)?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? string.Empty;
        }

        /// <summary>
        /// T has no Enum constraint, so a non-enum type argument throws ArgumentException from
        /// Enum.GetValues at call time.
        /// </summary>
        public static IEnumerable<T> GetValues<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        public static string[]? DescriptionSplit(this Enum value, char separator)
        {
            var str = value.GetDescription();

            if (str is null)
                return null;

            // Split already returns the whole string when the separator is absent, so a value
            // without a description gives a one-element array holding an empty string.
            return str.Contains(separator) ? str.Split(separator) : [str];
        }

        public static string? GetParameterName(this Enum value)
        {
            var type = value.GetType();
            var name = Enum.GetName(type, value);

            if (string.IsNullOrWhiteSpace(name))
                return string.Empty;

            return type.GetField(name)?.GetCustomAttribute<ParameterNameAttribute>()?.ParameterName ?? string.Empty;
        }

        public static bool EqualsToOther(this Enum currentEnum, Enum comparedEnum, bool compareStringValues = false, bool compareDescriptions = false)
        {
            if (comparedEnum is null)
                throw new ArgumentNullException(nameof(comparedEnum));

            var currentType = currentEnum.GetType();
            var comparedType = comparedEnum.GetType();

            // Different enum types are rejected before Equals runs, so two types sharing an
            // underlying number compare unequal. For a single type, Equals compares the underlying
            // values.
            if (currentType != comparedType)
                return false;

            if (!currentEnum.Equals(comparedEnum))
                return false;

            if (compareStringValues)
            {
                var currentString = currentEnum.ToString();
                var comparedString = comparedEnum.ToString();

                if (currentString != comparedString)
                    return false;
            }

            if (compareDescriptions)
            {
                if (currentEnum.GetDescription() != comparedEnum.GetDescription())
                    return false;
            }

            return true;
        }

        public static string? GetLanguageCulture(this Enum value)
        {
            return value.GetEnumAttribute<LanguageCultureAttribute>(attr => attr?.Culture ?? string.Empty);
        }

        public static string? GetLanguageRvtKey(this Enum value)
        {
            return value.GetEnumAttribute<LanguageCultureAttribute>(attr => attr?.RvtKey ?? string.Empty);
        }

        /// <summary>
        /// Throws ArgumentNullException for null and ArgumentException for a non-enum runtime type.
        /// The selector is called only with a non-null attribute, and a null result from it becomes
        /// string.Empty.
        /// </summary>
        private static string? GetEnumAttribute<T>(this Enum value, Func<T?, string?> attrSelector) where T : Attribute
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            var type = value.GetType();

            if (!type.IsEnum)
                throw new ArgumentException("The value parameter must be an Enum.", nameof(value));

            var name = Enum.GetName(type, value);

            if (string.IsNullOrWhiteSpace(name))
                return string.Empty;

            var attr = type.GetField(name)?.GetCustomAttribute<T>();
            return attr != null ? attrSelector(attr) ?? string.Empty : string.Empty;
        }
    }
}
