/*
 * Tells instance binding from type binding; IParameterDefinition.BindingKind uses it.
 */
namespace FennoLio.Core.Common.ValueObjects;

public enum BindingKind
{
    Instance,
    Type
}
