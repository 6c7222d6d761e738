/*
 * Hands out consecutive integers starting at a chosen number, one per read of Next.
 */
namespace Ace
{
    public class Counter
    {
        private int _next;

        public static Counter StartFrom(int number)
        {
            var counter = new Counter();
            counter._next = number;
            return counter;
        }

        /// <summary>
        /// Returns the current value and then increments it, so StartFrom(5) yields 5, then 6.
        /// </summary>
        public int Next =>
            _next++;
    }
}
