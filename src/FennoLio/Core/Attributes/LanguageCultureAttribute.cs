/*
 * Attribute that holds a culture string and a matching key, both set only through the constructor
 * and read back through properties.
 */
using System;

namespace FennoLio.Core.Attributes
{
    public class LanguageCultureAttribute : Attribute
    {
        public LanguageCultureAttribute(string culture, string rvtKey)
        {
            Culture = culture;
            RvtKey = rvtKey;
        }

        public string Culture { get; }
        public string RvtKey { get; private set; }
    }
}
