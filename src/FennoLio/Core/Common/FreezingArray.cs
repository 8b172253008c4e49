using System.Collections.ObjectModel;

namespace FennoLio.Core.Common
{
    /// <summary>
    /// A read-only snapshot of an array: the array is copied at construction, so writing to the
    /// source array does not show, and every mutating IList member throws NotSupportedException.
    /// </summary>
    public class FreezingArray<T>(T[] items) : ReadOnlyCollection<T>((T[])items.Clone());
}
