/*
 * Undefined is the first member, so default(Orientation) is Undefined.
 */
namespace FennoLio.Core.Common.ValueObjects;

public enum Orientation
{
    Undefined,
    Horizontal,
    Vertical
}
