using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace FennoLio.Core.Common
{
    /// <summary>
    /// A read-only snapshot of a list: the items are copied at construction, so later changes to the
    /// source list do not show, and every mutating IList member throws NotSupportedException.
    /// </summary>
    public class FreezingList<T>(List<T> items) : ReadOnlyCollection<T>(items.ToArray());
}
