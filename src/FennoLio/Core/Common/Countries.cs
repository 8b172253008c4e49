/*
 * A fixed catalogue of 22 countries, with case-insensitive lookups by code, by name or by either.
 * Each lookup has a plain form that searches the whole catalogue and a generic form that first
 * narrows it to the countries named by a set of configurator configurations. The Get methods throw
 * InvalidOperationException when nothing matches, while the TryGet methods return null. The
 * name-or-code methods first use IsCountryCode and IsCountryName to decide what kind of input they
 * have, and both of those always test the full catalogue. They then pass the input to the matching
 * code or name lookup.
 */
using FennoLio.Core.Common.Models;
using FennoLio.Core.Configurators.Common.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FennoLio.Core.Common
{
    public static class Countries
    {
        /// <summary>
        /// Every code lookup keys on these codes, and the United Kingdom entry uses UK, so a lookup
        /// by GB finds nothing. The third argument becomes LanguageRvtKey, and several countries
        /// share the same one.
        /// </summary>
        public static readonly Country Austria = new Country("Austria", "AT", "German");
        public static readonly Country Belgium = new Country("Belgium", "BE", "French");
        public static readonly Country Brazil = new Country("Brazil", "BR", "Brazilian_Portuguese");
        public static readonly Country China = new Country("China", "CN", "Chinese_Simplified");
        public static readonly Country CzechRepublic = new Country("Czech Republic", "CZ", "Czech");
        public static readonly Country Switzerland = new Country("Switzerland", "CH", "German");
        public static readonly Country Germany = new Country("Germany", "DE", "German");
        public static readonly Country Spain = new Country("Spain", "ES", "Spanish");
        public static readonly Country France = new Country("France", "FR", "French");
        public static readonly Country Hungary = new Country("Hungary", "HU", "Hungarian");
        public static readonly Country Italy = new Country("Italy", "IT", "Italian");
        public static readonly Country Japan = new Country("Japan", "JP", "Japanese");
        public static readonly Country SouthKorea = new Country("South Korea", "KR", "Korean");
        public static readonly Country Netherlands = new Country("Netherlands", "NL", "Dutch");
        public static readonly Country Poland = new Country("Poland", "PL", "Polish");
        public static readonly Country Portugal = new Country("Portugal", "PT", "English_GB");
        public static readonly Country Romania = new Country("Romania", "RO", "Romanian");
        public static readonly Country Russia = new Country("Russia", "RU", "Russian");
        public static readonly Country Sweden = new Country("Sweden", "SE", "English_GB");
        public static readonly Country Taiwan = new Country("Taiwan", "TW", "Chinese_Traditional");
        public static readonly Country UnitedKingdom = new Country("United Kingdom", "UK", "English_GB");
        public static readonly Country UnitedStates = new Country("United States", "US", "English_USA");

        /// <summary>
        /// This array backs every lookup and Get. No two entries share a code or a name, so First
        /// and FirstOrDefault never have to choose between duplicates.
        /// </summary>
        private static readonly IEnumerable<Country> s_allCountries = new[]
        {
            Austria, Belgium, Brazil, China, CzechRepublic, Switzerland, Germany, Spain, France, Hungary, Italy, Japan,
            SouthKorea, Netherlands, Poland, Portugal, Romania, Russia, Sweden, Taiwan, UnitedKingdom, UnitedStates
        };

        // Methods to return all countries
        public static IEnumerable<Country> Get() => s_allCountries;

        /// <summary>
        /// Returns only the catalogued countries whose codes appear in the configurations, with no
        /// duplicates; see FilterCountries.
        /// </summary>
        public static IEnumerable<Country> Get<TConfiguration>(IEnumerable<TConfiguration> configurationsFilter)
            where TConfiguration : class, IConfiguratorConfiguration, new() =>
            FilterCountries(configurationsFilter);

        // Methods to return specific country

        public static Country GetByCode(string code)
        {
            // When no code matches, First throws InvalidOperationException with the standard LINQ
            // message rather than the custom message the other Get methods use. A null code throws
            // NullReferenceException at ToLower.
            return s_allCountries.First(c => c.Code.ToLower() == code.ToLower());
        }

        public static Country GetByCode<TConfiguration>(string code, IEnumerable<TConfiguration> configurationsFilter)
            where TConfiguration : class, IConfiguratorConfiguration, new()
        {
            // Only the filtered countries are searched, so a valid code whose country appears in
            // no configuration still throws.
            var country = FilterCountries(configurationsFilter)
                .FirstOrDefault(c => c.Code.ToLower() == code.ToLower());

            return country ?? throw new InvalidOperationException($"Country with code '{code}' not found.");
        }

        public static Country TryGetByCode(string code)
        {
            return s_allCountries.FirstOrDefault(c => c.Code.ToLower() == code.ToLower());
        }

        public static Country TryGetByCode<TConfiguration>(string code, IEnumerable<TConfiguration> configurationsFilter)
            where TConfiguration : class, IConfiguratorConfiguration, new()
        {
            return FilterCountries(configurationsFilter)
                .FirstOrDefault(c => c.Code.ToLower() == code.ToLower());
        }

        public static Country GetByName(string name)
        {
            var country = s_allCountries.FirstOrDefault(c => c.Name.ToLower() == name.ToLower());

            return country ?? throw new InvalidOperationException($"Country with name '{name}' not found.");
        }

        public static Country GetByName<TConfiguration>(string name, IEnumerable<TConfiguration> configurationsFilter)
            where TConfiguration : class, IConfiguratorConfiguration, new()
        {
            var country = FilterCountries(configurationsFilter)
                .FirstOrDefault(c => c.Name.ToLower() == name.ToLower());

            return country ?? throw new InvalidOperationException($"Country with name '{name}' not found.");
        }

        public static Country TryGetByName(string name)
        {
            return s_allCountries.FirstOrDefault(c => c.Name.ToLower() == name.ToLower());
        }

        public static Country TryGetByName<TConfiguration>(string name, IEnumerable<TConfiguration> configurationsFilter)
            where TConfiguration : class, IConfiguratorConfiguration, new()
        {
            return FilterCountries(configurationsFilter)
                .FirstOrDefault(c => c.Name.ToLower() == name.ToLower());
        }

        public static Country GetByNameOrCode(string nameOrCode)
        {
            // The code test runs before the name test. Every code has two letters and every name
            // is longer, so at most one branch can match. Example: "de" resolves through GetByCode
            // to Germany, and "germany" resolves through GetByName.
            if(IsCountryCode(nameOrCode))
            {
                return GetByCode(nameOrCode);
            }
            else if(IsCountryName(nameOrCode))
            {
                return GetByName(nameOrCode);
            }
            else
            {
                throw new InvalidOperationException($"Country with name or code '{nameOrCode}' not found.");
            }
        }

        public static Country GetByNameOrCode<TConfiguration>(string nameOrCode, IEnumerable<TConfiguration> configurationsFilter)
             where TConfiguration : class, IConfiguratorConfiguration, new()
        {
            // Both tests run against the full catalogue. A known code that is outside the filter
            // therefore passes here, then fails in GetByCode with the code-specific message rather
            // than the name-or-code message.
            if (IsCountryCode(nameOrCode))
            {
                return GetByCode(nameOrCode, configurationsFilter);
            }
            else if (IsCountryName(nameOrCode))
            {
                return GetByName(nameOrCode, configurationsFilter);
            }
            else
            {
                throw new InvalidOperationException($"Country with name or code '{nameOrCode}' not found.");
            }
        }

        public static Country TryGetByNameOrCode(string nameOrCode)
        {
            // A null input matches neither test, because the OrdinalIgnoreCase comparison returns
            // false for null. This method therefore returns null instead of reaching a ToLower
            // call that would throw.
            if (IsCountryCode(nameOrCode))
            {
                return TryGetByCode(nameOrCode);
            }
            else if (IsCountryName(nameOrCode))
            {
                return TryGetByName(nameOrCode);
            }
            else
            {
                return null;
            }
        }

        public static Country TryGetByNameOrCode<TConfiguration>(string nameOrCode, IEnumerable<TConfiguration> configurationsFilter)
             where TConfiguration : class, IConfiguratorConfiguration, new()
        {
            // Works like the plain form, but a known code or name that is missing from the
            // configurations also gives null.
            if (IsCountryCode(nameOrCode))
            {
                return TryGetByCode(nameOrCode, configurationsFilter);
            }
            else if (IsCountryName(nameOrCode))
            {
                return TryGetByName(nameOrCode, configurationsFilter);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns true when two strings name the same country in any mix of code and name.
        /// Example: ("DE", "Germany") differ as text, but both resolve to Germany, and
        /// Country.Equals compares code and name, so the result is true. Null or empty input
        /// returns false. Text that is neither a known code nor a known name throws from
        /// GetByNameOrCode, unless the two strings are equal ignoring case.
        /// </summary>
        public static bool Equals(string codeOrName, string codeOrNameToCompare)
        {
            if (string.IsNullOrEmpty(codeOrName) || string.IsNullOrEmpty(codeOrNameToCompare))
            {
                return false;
            }

            // The text comparison runs first and short-circuits, so ("xx", "XX") returns true
            // without any lookup.
            return codeOrName.Equals(codeOrNameToCompare, System.StringComparison.OrdinalIgnoreCase)
                || Countries.GetByNameOrCode(codeOrName).Equals(Countries.GetByNameOrCode(codeOrNameToCompare));
        }

        public static bool IsCountryCode(string code)
        {
            // The comparison is ordinal and case-insensitive, so a null argument gives false
            // instead of throwing.
            return s_allCountries.Any(c => c.Code.Equals(code, System.StringComparison.OrdinalIgnoreCase));
        }

        public static bool IsCountryName(string name)
        {
            return s_allCountries.Any(c => c.Name.Equals(name, System.StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Each configuration's Country code goes through TryGetByCode, OfType drops the unknown
        /// codes, and Distinct removes repeats using Country.Equals and GetHashCode. The query is
        /// deferred, so it runs again on each enumeration. A configuration whose Country is null
        /// makes TryGetByCode throw. Example: the codes DE, de and XX give a single Germany.
        /// </summary>
        private static IEnumerable<Country> FilterCountries<TConfiguration>(IEnumerable<TConfiguration> configurations)
            where TConfiguration : class, IConfiguratorConfiguration, new()
        {
            var codes = configurations.Select(c => c.Country);
            var countries = codes.Select(TryGetByCode).OfType<Country>();
            return countries.Distinct();
        }
    }
}
