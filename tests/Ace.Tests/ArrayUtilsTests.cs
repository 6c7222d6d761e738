/*
 * Exercises ArrayUtils and ArrayComparer through small literal arrays. The cases cover unordered
 * diffs, ordered and order-free equality, and delegate comparison around nulls. They also cover
 * joining, copying, merging into a range and lookups, including how null arguments are treated.
 */
using Xunit;

namespace Ace.Tests
{
    public class ArrayUtilsTests
    {
        [Fact]
        public void CompareUnorderedReportsAddedRemovedAndExisting()
        {
            // Diffing {a,b,c} into {b,c,d,e} should report values found only in the second as
            // Added (d, e) and values only in the first as Removed (a). Values in both are
            // Existing (b, c), and each group keeps its source order.
            var results = ArrayUtils.CompareUnordered(new object[] { "a", "b", "c" }, new object[] { "b", "c", "d", "e" });

            Assert.Equal(new object[] { "d", "e" }, results.Added);
            Assert.Equal(new object[] { "a" }, results.Removed);
            Assert.Equal(new object[] { "b", "c" }, results.Existing);
            Assert.Equal(new object[] { "a" }, ArrayUtils.GetRemovedValues(new object[] { "a", "b" }, new object[] { "b" }));
        }

        [Fact]
        public void ComparingEqualContentsGivesNoDiff()
        {
            // Compare gives null, not an empty result, when both arrays hold the same values in
            // any order.
            Assert.Null(new ArrayComparer(new object[] { 1, 2 }, new object[] { 2, 1 }).Compare());
            Assert.Empty(ArrayUtils.GetRemovedValues(new object[] { 1, 2 }, new object[] { 2, 1 }));
            // A null second array removes nothing from the first, so every value of the first
            // counts as removed.
            Assert.Equal(new object[] { 1 }, ArrayUtils.GetRemovedValues(new object[] { 1 }, null));
        }

        [Fact]
        public void CompareTellsEqualArrays()
        {
            Assert.True(ArrayUtils.Compare(new[] { 1, 2 }, new[] { 1, 2 }));
            // Compare is ordered and checks length, so the same values in another order, or one
            // extra element, are unequal.
            Assert.False(ArrayUtils.Compare(new[] { 1, 2 }, new[] { 2, 1 }));
            Assert.False(ArrayUtils.Compare(new[] { 1, 2 }, new[] { 1, 2, 3 }));
            Assert.True(ArrayUtils.CompareDoubleArray(new[] { new[] { 1 }, new[] { 2, 3 } }, new[] { new[] { 1 }, new[] { 2, 3 } }));
            Assert.False(ArrayUtils.CompareDoubleArray(new[] { new[] { 1 }, new[] { 2, 3 } }, new[] { new[] { 1 }, new[] { 3, 2 } }));
        }

        [Fact]
        public void CompareIgnoreOrderCountsRepeats()
        {
            // CompareIgnoreOrder counts how often each value occurs. So {a,a,b} and {a,b,b} differ
            // although they hold the same set of values, and null counts like any other value.
            Assert.True(ArrayUtils.CompareIgnoreOrder(new[] { "a", "b", "a" }, new[] { "b", "a", "a" }));
            Assert.False(ArrayUtils.CompareIgnoreOrder(new[] { "a", "a", "b" }, new[] { "a", "b", "b" }));
            Assert.False(ArrayUtils.CompareIgnoreOrder(new[] { "a" }, new[] { "a", "a" }));
            Assert.True(ArrayUtils.CompareIgnoreOrder(new[] { null, "a" }, new[] { "a", null }));
            Assert.False(ArrayUtils.CompareIgnoreOrder(new[] { null, "a" }, new[] { "a", "a" }));
        }

        [Fact]
        public void CompareWithDelegateHandlesNulls()
        {
            var calls = 0;
            ComparisonDelegate comparison = (a, b) =>
            {
                calls++;
                return a.Equals(b);
            };

            Assert.True(ArrayUtils.CompareWithDelegate(null, null, comparison));
            Assert.False(ArrayUtils.CompareWithDelegate(new object[0], null, comparison));
            Assert.True(ArrayUtils.CompareWithDelegate(new object[] { null, 1 }, new object[] { null, 1 }, comparison));
            Assert.False(ArrayUtils.CompareWithDelegate(new object[] { null }, new object[] { 1 }, comparison));
            // The delegate runs only for the 1 against 1 pair. Null against null, null against 1,
            // and an empty array against null are settled without calling it, the way
            // ObjectUtils.NullCheckComparisonExecutor treats nulls.
            Assert.Equal(1, calls);
        }

        [Fact]
        public void JoinAndCopyBuildNewArrays()
        {
            var left = new object[] { 1, 2 };

            Assert.Equal(new object[] { 1, 2, 2, 3 }, ArrayUtils.Join(left, new object[] { 2, 3 }));
            // Join returns the non-null argument itself, not a copy, when the other argument is
            // null; two nulls give null.
            Assert.Same(left, ArrayUtils.Join(left, null));
            Assert.Same(left, ArrayUtils.Join(null, left));
            Assert.Null(ArrayUtils.Join(null, null));
            // JoinUnique keeps repeats within the first array but adds from the second only values
            // not yet present. So {1,1,2} plus {2,3,3} gives {1,1,2,3}.
            Assert.Equal(new object[] { 1, 1, 2, 3 }, ArrayUtils.JoinUnique(new object[] { 1, 1, 2 }, new object[] { 2, 3, 3 }));
            // Copy takes a start index and a count: two elements from index 1 of {1,2,3,4} give
            // {2,3}.
            Assert.Equal(new object[] { 2, 3 }, ArrayUtils.Copy(new[] { 1, 2, 3, 4 }, 1, 2));
            Assert.Equal(new[] { "x", "y" }, ArrayUtils.ToArray(new System.Collections.Generic.List<string> { "x", "y" }));
            Assert.Empty(ArrayUtils.Empty());
        }

        [Fact]
        public void MergeFillsTheRangeAndDropsDuplicates()
        {
            var baseData = new object[] { "b0", "b1", "b2", "x", "b4" };
            var newData = new object[] { "x", "y" };

            // Merging into length 5 with the range 1 to 4 keeps b0 and b4 from outside the range
            // and writes newData from index 1. With false, the leftover slot at index 3 becomes
            // null; with true it keeps the base value x, even though x also arrives in newData.
            Assert.Equal(new object[] { "b0", "x", "y", null, "b4" }, ArrayUtils.Merge(5, baseData, newData, 1, 4, false));
            Assert.Equal(new object[] { "b0", "x", "y", "x", "b4" }, ArrayUtils.Merge(5, baseData, newData, 1, 4, true));
            // A null base array gives the new values followed by null padding up to the requested
            // length.
            Assert.Equal(new object[] { "x", "y", null }, ArrayUtils.Merge(3, null, newData, 0, 3, true));
        }

        [Fact]
        public void LookupsFindValues()
        {
            var values = new object[] { "a", "b", "c" };

            // GetMatchingValues follows the second array's order and repeats, dropping z because
            // it is absent from the first array. An empty first array gives null instead of an
            // empty result.
            Assert.Equal(new object[] { "c", "a", "a" }, ArrayUtils.GetMatchingValues(values, new object[] { "c", "z", "a", "a" }));
            Assert.Null(ArrayUtils.GetMatchingValues(new object[0], values));
            Assert.Equal(2, ArrayUtils.IndexOf((System.Array)values, "c"));
            // IndexOf called on an int array gives -1 for a missing value.
            Assert.Equal(-1, new[] { 1, 2 }.IndexOf(3));
            Assert.True(ArrayUtils.Contains(new[] { 1, 2 }, 2));
            Assert.False(ArrayUtils.Contains<int>(null, 2));
            Assert.True(ArrayUtils.IsNullOrEmpty(null));
            Assert.False(ArrayUtils.IsNullOrEmpty(values));
            Assert.Equal(3, ArrayUtils.GetLength(values));
            Assert.False(ArrayUtils.Remove(values, "z"));
            // Remove returns whether it found a match. It sets that slot to null in place rather
            // than shrinking the array, which the next assert shows.
            Assert.True(ArrayUtils.Remove(values, "a"));
            Assert.Equal(new object[] { "b", "c", null }, values);
        }
    }
}
