/*
 * Names relations between vectors. Undefined is the first member, so it is the default value.
 */
namespace FennoLio.Core.Common.ValueObjects;

public enum VectorRelation
{
    Undefined,
    Equals,
    Parpendicular,
    Opposite,
    Positive,
    Negative
}
