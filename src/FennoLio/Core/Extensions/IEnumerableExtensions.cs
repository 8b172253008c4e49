/*
 * Lazily yields each element whose key from keySelector has not been seen before, so the first
 * element per key wins and source order is kept. Keys are compared with default equality.
 */
using System;
using System.Collections.Generic;

namespace FennoLio.Core.Extensions
{
    public static class IEnumerableExtensions
    {
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var seenKeys = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                if (seenKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }
    }
}
