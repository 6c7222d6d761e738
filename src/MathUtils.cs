using System;

namespace Ace
{
    /// <summary>
    /// Static services for numbers
    /// </summary>
    public static class MathUtils
    {
        /// <summary>
        /// Gives a random integer from 0 up to, but not including, max.
        /// </summary>
        public static int GenerateRandomInt(int max)
        {
            return Random.Shared.Next(max);
        }
    }
}
