using System.Collections;

namespace Ace
{
    /// <summary>
    /// Static services for enumerable handling
    /// </summary>
    public static class EnumerableUtils
    {
        /// <summary>
        /// Gives the index of the value in the list, -1 when it is absent and null for a null list.
        /// </summary>
        public static int? IndexOf(IList list, object value)
        {
            if (list == null)
            {
                return null;
            }

            return list.IndexOf(value);
        }
    }
}
