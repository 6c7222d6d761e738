using System.Collections.Generic;
using System.Linq;

namespace Ace
{
    /// <summary>
    /// Static services for enumerables, called through the class name.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Gives the elements of the source as an array.
        /// </summary>
        public static T[] ToArray<T>(IEnumerable<T> source)
        {
            return Enumerable.ToArray(source);
        }
    }
}
