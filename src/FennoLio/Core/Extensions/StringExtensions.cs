/*
 * Whitespace and number normalisation helpers for strings.
 */
using System.Linq;
using System.Text.RegularExpressions;

namespace FennoLio.Core.Extensions
{
    public static class StringExtensions
    {
        private static readonly Regex s_whitespace = new(@"\s+");

        /// <summary>
        /// Each whitespace run becomes one replacement, whereas RemoveWhitespace drops every
        /// whitespace character.
        /// </summary>
        public static string ReplaceWhitespace(this string input, string replacement)
        {
            return s_whitespace.Replace(input, replacement);
        }

        public static string RemoveWhitespace(this string input)
        {
            return new string(input.ToCharArray().Where(c => !char.IsWhiteSpace(c)).ToArray());
        }

        public static string PadNumbers(this string input)
        {
            // Each digit run is left-padded with zeros to ten characters, so "v2" becomes
            // "v0000000002" and sorts before "v0000000010". Runs longer than ten digits are left
            // unchanged.
            return string.IsNullOrWhiteSpace(input)
                ? string.Empty
                : Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
    }
}
