using System;

namespace BrivaVik.Common.Attributes
{
    /// <summary>
    /// Represents the value to use for the symbol name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class SymbolNameNameAttribute : Attribute
    {
        /// <summary>
        /// Allowed only once per property, so a property has at most one symbol name value.
        /// </summary>
        public SymbolNameNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
