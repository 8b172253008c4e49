/*
 * Queue helpers that return a new queue instead of changing the one passed in, keeping the
 * original order. RemoveRange and Remove drain the source queue while copying the items they keep,
 * whereas EnqueueRange copies the source and leaves it untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FennoLio.Core.Extensions
{
    public static class QueueExtensions
    {
        public static Queue<T> RemoveRange<T>(this Queue<T> queue, IEnumerable<T> collection, Func<T, T, bool> comparer)
        {
            var q = new Queue<T>();

            while (queue.Any())
            {
                var item = queue.Dequeue();

                if (!collection.Any(x => comparer.Invoke(x, item)))
                    q.Enqueue(item);
            }

            return q;
        }

        public static Queue<T> Remove<T>(this Queue<T> queue, T item, Func<T, T, bool> comparer)
        {
            var q = new Queue<T>();

            while (queue.Any())
            {
                var dequeue = queue.Dequeue();

                // Null entries are dropped as well as those the comparer matches with item.
                if (dequeue is not null && !comparer.Invoke(dequeue, item))
                    q.Enqueue(dequeue);
            }

            return q;
        }

        public static Queue<T> EnqueueRange<T>(this Queue<T> queue, IEnumerable<T> collection)
        {
            var q = new Queue<T>(queue);
            foreach (var item in collection)
            {
                q.Enqueue(item);
            }
            return q;
        }
    }
}
