// Stand-in for the POS client (PosTouch): collection helpers.
using System.Collections.Generic;

namespace PeltaLin.Infrastructure.Extensions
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
    }
}
