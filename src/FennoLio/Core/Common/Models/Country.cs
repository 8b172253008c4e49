/*
 * Holds a country's name, two-letter code and language key; equality and the hash depend only on
 * Code and Name.
 */
namespace FennoLio.Core.Common.Models
{
    public class Country
    {
        public string Name { get; set; } = string.Empty;
        public string Code { get; set; } = string.Empty;
        /// <summary>
        /// The parameterless and two-argument constructors keep this default.
        /// </summary>
        public string LanguageRvtKey { get; set; } = "English_GB";

        public Country()
        {
        }

        public Country(string name, string code)
        {
            Name = name;
            Code = code;
        }

        public Country(string name, string code, string languageRvtKey)
        {
            Name = name;
            Code = code;
            LanguageRvtKey = languageRvtKey;
        }

        /// <summary>
        /// The comparison is ordinal and case-sensitive and ignores LanguageRvtKey, so countries
        /// that differ only in language key are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (!(obj is Country other))
            {
                return false;
            }

            // Compare properties
            return other.Code == Code && other.Name == Name;
        }

        /// <summary>
        /// Combines the Code hash and then the Name hash with seed 13 and factor 3, in line with
        /// Equals. Both properties have public setters, so changing them while the instance is in a
        /// hash-based collection makes it impossible to find.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                int hash = 13;
                hash = hash * 3 + (Code == null ? 0 : Code.GetHashCode());
                hash = hash * 3 + (Name == null ? 0 : Name.GetHashCode());

                return hash;
            }
        }
    }
}
