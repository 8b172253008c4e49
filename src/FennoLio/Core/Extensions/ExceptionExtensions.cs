/*
 * Guard helpers that throw when a collection, object or string argument is missing or empty,
 * reporting the caller's parameter name. Collection guards come in pairs: the generic one uses
 * Any, and the non-generic one checks whether the enumerator yields a first element. The empty
 * checks throw ArgumentNullException even for a collection that is non-null but empty. The object
 * and string guards accept a factory that builds the message from the parameter name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace FennoLio.Core.Extensions
{
    public static class ExceptionExtensions
    {
        public static void ThrowIfNull<T>(this IEnumerable<T> collection, string paramName = "collection")
        {
            if (collection is null)
                throw new ArgumentNullException(paramName, $"{paramName} cannot be null.");
        }

        public static void ThrowIfNull(this IEnumerable collection, string paramName = "collection")
        {
            if (collection is null)
                throw new ArgumentNullException(paramName, $"{paramName} cannot be null.");
        }

        public static void ThrowIfEmpty<T>(this IEnumerable<T> collection, string paramName = "collection")
        {
            // Any starts enumeration, so a deferred query passed here is evaluated once for the
            // check and again by the caller.
            if (collection is null || !collection.Any())
                throw new ArgumentNullException(paramName, $"{paramName} cannot be empty.");
        }

        public static void ThrowIfEmpty(this IEnumerable collection, string paramName = "collection")
        {
            if (collection is null || !collection.GetEnumerator().MoveNext())
                throw new ArgumentNullException(paramName, $"{paramName} cannot be empty.");
        }

        public static void ThrowIfNullOrEmpty<T>(this IEnumerable<T> collection, string paramName = "collection")
        {
            if (collection is null || !collection.Any())
                throw new ArgumentNullException(paramName, $"{paramName} cannot be null or empty.");
        }

        public static void ThrowIfNullOrEmpty(this IEnumerable collection, string paramName = "collection")
        {
            if (collection is null || !collection.GetEnumerator().MoveNext())
                throw new ArgumentNullException(paramName, $"{paramName} cannot be null or empty.");
        }

        public static void ThrowIfNull(this object obj, string paramName = "parameter", Func<string, string>? messageFactory = null)
        {
            if (obj == null)
            {
                // The factory receives paramName, and its result replaces the whole default
                // message.
                var message = messageFactory != null ? messageFactory(paramName) : $"{paramName} cannot be null.";
                throw new ArgumentNullException(paramName, message);
            }
        }

        public static void ThrowIfNullOrEmpty(this string str, string paramName = "string", Func<string, string>? messageFactory = null)
        {
            if (string.IsNullOrEmpty(str))
                throw new ArgumentNullException(paramName, $"{messageFactory?.Invoke(paramName) ?? $"{paramName} cannot be null or empty."}");
        }

        public static void ThrowIfNullOrWhiteSpace(this string str, string paramName = "string", Func<string, string>? messageFactory = null)
        {
            // Unlike ThrowIfNullOrEmpty this throws ArgumentException, and a whitespace-only
            // string such as "  " also fails with the same default text.
            if (string.IsNullOrWhiteSpace(str))
                throw new ArgumentException($"{messageFactory?.Invoke(paramName) ?? $"{paramName} cannot be null or empty."}", paramName);
        }
    }
}
