/*
 * Attribute that attaches one parameter name to its target, set only through the constructor.
 */
using System;

namespace FennoLio.Core.Attributes
{
    public class ParameterNameAttribute : Attribute
    {
        public ParameterNameAttribute(string parameterName)
        {
            ParameterName = parameterName;
        }

        public string ParameterName { get; }
    }
}
