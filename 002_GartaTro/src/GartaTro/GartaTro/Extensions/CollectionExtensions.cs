using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace GartaTro.Extensions
{
    public static class CollectionExtensions
    {
        public static ObservableCollection<T> ToObservable<T>(this IEnumerable<T> enumerable)
        {
            // Never returns null; the result is always a new collection. A lazy sequence is
            // enumerated twice here, once by the emptiness check and once by the copy.
            return !enumerable.IsNullOrEmpty() ? new ObservableCollection<T>(enumerable) : new ObservableCollection<T>();
        }

        /// <summary>
        ///     Returns each element paired with its position, or an empty list
        ///     if the input is null
        /// </summary>
        /// <typeparam name="T">Any type</typeparam>
        /// <param name="self">Any enumerable type, or null</param>
        /// <returns>The elements with their indexes</returns>
        public static IEnumerable<(T item, int index)> WithIndex<T>(this IEnumerable<T> self) =>
            self?.Select((item, index) => (item, index)) ?? new List<(T item, int index)>();

        /// <summary>
        ///     Determines whether the input is null or contains no elements
        /// </summary>
        /// <typeparam name="T">Any type</typeparam>
        /// <param name="enumerable">An enumerable collection or null</param>
        /// <returns>true if the source sequence is null or contains no elements; false otherwise</returns>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> enumerable)
        {
            if (enumerable == null)
                return true;

            // Collections answer through Count without starting an enumeration. Other sequences
            // read at most one element.
            return enumerable is ICollection<T> collection ? collection.Count < 1 : !enumerable.Any();
        }

        /// <summary>
        /// A custom extension method to combine properties of both objects.
        /// </summary>
        public static IEnumerable<dynamic> Combine<T, U>(this T one, U two)
        {
            // Both arguments must be non-null. Only readable properties with non-null values are
            // taken, without their names. Each getter runs twice, once in the filter and once in
            // the projection. An indexer property makes GetValue throw.
            var firstValues = one.GetType().GetProperties().Where(p => p.CanRead && p.GetValue(one, null) != null).Select(p => p.GetValue(one, null));
            var secondValues = two.GetType().GetProperties().Where(p => p.CanRead && p.GetValue(two, null) != null).Select(p => p.GetValue(two, null));

            // Building the list runs both queries now. It holds the values of one, then the values
            // of two, in the order reflection reports the properties.
            return new List<dynamic>(firstValues.Concat(secondValues));
        }

        /// <summary>
        /// Lazy and order-preserving. It keeps the first item for each key under TKey's default
        /// equality, including one item with a null key. A null source throws only when enumeration
        /// starts.
        /// </summary>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source,Func<TSource, TKey> keySelector)
        {
            var seenKeys = new HashSet<TKey>();
            foreach(var item in source)
            {
                if (seenKeys.Add(keySelector(item)))
                    yield return item;
            }
        }
    }
}
