using System;
using System.Collections.Generic;

namespace VnaApplication
{
    public static class EnumerableExtensions
    {
        /// <returns>the index of the first item that matches, or -1 when none does</returns>
        public static int FindIndex<T>(this IEnumerable<T> items, Func<T, bool> match)
        {
            int index = 0;
            foreach (var item in items)
            {
                if (match(item))
                    return index;
                index++;
            }
            return -1;
        }
    }
}
