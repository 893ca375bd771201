using System;
using System.Collections.Generic;

namespace DallaVo.Linq {
    /// <summary>
    /// The framework's query helpers, handed on to System.Linq.
    /// </summary>
    public static class Enumerable {
        public static IEnumerable<TSource> Where<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate) {
            return System.Linq.Enumerable.Where(source, predicate);
        }

        public static TSource[] ToArray<TSource>(this IEnumerable<TSource> source) {
            return System.Linq.Enumerable.ToArray(source);
        }
    }
}
