using System;

namespace BrivaVik.Common.Entites.WA.Item
{
    /// <summary>
    /// Marks to ignore the property during symbol name generation. 
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class SymbolNameIgnoreAttribute : Attribute
    {
        
    }
}
