/*
 * Pairs a configuration code with a country and gives the pair value equality. Equality and
 * hashing both ignore case, so ("ab", "FR") and ("AB", "fr") count as equal and hash alike, which
 * lets these DTOs serve as keys in sets and dictionaries.
 */
using System;

namespace BrivaVik.Common.Dtos
{
    public class ConfigurationDto
    {
        public ConfigurationDto(string code, string country)
        {
            Code = code;
            Country = country;
        }


        public string Code { get; set; }
        public string Country { get; set; }


        public override bool Equals(object obj)
        {
            if (obj is not ConfigurationDto item) return false;

            return Code.Equals(item.Code, StringComparison.OrdinalIgnoreCase) && 
                Country.Equals(item.Country, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            // Uses the same OrdinalIgnoreCase comparer as Equals, so the hash of "ab" equals the
            // hash of "AB", as equal objects require.
            return (((17 * 23) + StringComparer.OrdinalIgnoreCase.GetHashCode(Code)) * 23) + StringComparer.OrdinalIgnoreCase.GetHashCode(Country);
        }
    }
}
