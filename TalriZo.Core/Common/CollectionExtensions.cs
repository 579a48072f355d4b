/*
 * Collection helpers for adding many items, testing for emptiness and replacing an observable
 * collection's content; Set does the last by clearing the collection and then reusing AddRange.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace TalriZo.Common
{
    public static class CollectionExtensions
    {
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }

        public static bool IsEmpty<T>(this IEnumerable<T> items)
        {
            return !items.Any();
        }

        public static bool IsNotEmpty<T>(this IEnumerable<T> items)
        {
            return items.Any();
        }

        /// <summary>
        /// Replaces every item of the collection with the given ones.
        /// </summary>
        public static void Set<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            // Observers see one Reset from Clear and then one Add per item, so a bound list is
            // briefly empty. An empty items sequence leaves the collection empty.
            collection.Clear();
            collection.AddRange(items);
        }
    }
}
