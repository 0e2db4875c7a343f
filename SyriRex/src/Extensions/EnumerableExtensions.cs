using System.Collections.Generic;

namespace SyriRex.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The greatest item by the comparer, the first of equals; default for an empty sequence.
        /// </summary>
        public static T SelectMax<T>(this IEnumerable<T> source, IComparer<T> comparer)
        {
            var max = default(T);
            var first = true;
            foreach (var item in source)
            {
                if (first || comparer.Compare(item, max) > 0)
                {
                    max = item;
                    first = false;
                }
            }

            return max;
        }
    }
}
