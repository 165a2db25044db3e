/*
 * Adds each item of a sequence to any ICollection<T>, one Add call per item, in enumeration order.
 */
namespace Telerik.OpenAccess.Converters.Common
{
    using System.Collections.Generic;

    public static class ObservableCollectionExtensions
    {
        public static void AddRange<T>(this ICollection<T> source, IEnumerable<T> itemsToAdd)
        {
            foreach (var item in itemsToAdd)
            {
                source.Add(item);
            }
        }
    }
}
