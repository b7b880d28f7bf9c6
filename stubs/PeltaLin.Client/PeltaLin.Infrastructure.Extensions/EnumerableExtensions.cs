// Stand-in for the POS client (PosTouch): the client's helpers for sequences.
using System.Collections.Generic;

namespace PeltaLin.Infrastructure.Extensions
{
    public static class EnumerableExtensions
    {
        public static string JoinToString<T>(this IEnumerable<T> source, string separator)
        {
            return string.Join(separator, source);
        }
    }
}
