using System;
using System.Collections.Generic;

namespace Ace
{
    /// <summary>
    /// Static services for list handling
    /// </summary>
    public static class ListUtils
    {
        /// <summary>
        /// Gives the elements of the list as an object array.
        /// </summary>
        public static Array CastToArray(List<object> list)
        {
            return list.ToArray();
        }
    }
}
