namespace Ace
{
    /// <summary>
    /// Static services for object comparison
    /// </summary>
    public static class ObjectUtils
    {
        /// <summary>
        /// Compares two objects with object.Equals.
        /// </summary>
        public static bool EqualsComparison(object a, object b)
        {
            return Equals(a, b);
        }

        /// <summary>
        /// Where either object is null, they are equal only when both are; otherwise the comparison
        /// decides.
        /// </summary>
        public static bool NullCheckComparisonExecutor(object a, object b, ComparisonDelegate comparison)
        {
            if (a == null || b == null)
            {
                return a == null && b == null;
            }

            return comparison(a, b);
        }
    }
}
