/*
 * Compares and combines untyped arrays. ArrayComparer sorts the elements of an original and a new
 * array into removed, existing and added lists by membership under default equality.
 * ArrayComparisonResults carries those three lists as arrays. ArrayUtils wraps the comparer and
 * adds null-tolerant helpers for length, joining, merging, removing and equality checks. Because
 * Inspect only appends to the comparer's lists, each ArrayComparer should have Compare called
 * once; a second call would add every element again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Ace
{
    public class ArrayComparer
    {
        private readonly object[] _originalArray;
        private readonly object[] _newArray;
        /// <summary>
        /// Filled by Inspect and turned into arrays by CreateResult; they are never cleared.
        /// </summary>
        private List<object> _added;
        private List<object> _removed;
        private List<object> _existing;

        public ArrayComparer(
            Array originalArray,
            Array newArray)
        {
            // The casts accept null and reference-type arrays, but an array of a value type such
            // as int[] is not an object[] and throws InvalidCastException here.
            _originalArray = (object[])originalArray;
            _newArray = (object[])newArray;
            _added = new List<object>();
            _removed = new List<object>();
            _existing = new List<object>();
        }

        public ArrayComparisonResults Compare()
        {
            Inspect();
            return CreateResult();
        }

        private ArrayComparisonResults CreateResult()
        {
            // Existing elements alone do not count as a difference, so comparing [1,2] with [2,1]
            // returns null rather than an empty result, and callers must check for null.
            var areDifferent = HaveValues(_added) || HaveValues(_removed);

            if (!areDifferent)
            {
                return null;
            }

            return new ArrayComparisonResults(ListUtils.CastToArray(_added),
                ListUtils.CastToArray(_removed),
                ListUtils.CastToArray(_existing));
        }

        private bool HaveValues(List<object> list)
        {
            return list != null && list.Count > 0;
        }

        /// <summary>
        /// One loop runs to the longer length and handles index i of each array separately. For
        /// example, original [1,2] and new [2,3] give: at i=0, 1 is removed and 2 is skipped
        /// because the original has it; at i=1, 2 is existing and 3 is added. Duplicates are judged
        /// one occurrence at a time, so original [a,a] against new [a] puts both a's in existing.
        /// </summary>
        private void Inspect()
        {
            var lengthOrg = ArrayUtils.IsNullOrEmpty(_originalArray)
                ? 0
                : _originalArray.Length;

            var lengthNew = ArrayUtils.IsNullOrEmpty(_newArray)
                ? 0
                : _newArray.Length;

            var topLength = System.Math.Max(lengthOrg, lengthNew);

            for (var i = 0; i < topLength; i++)
            {
                if (lengthOrg > i)
                {
                    var originalValue = _originalArray[i];
                    if (_newArray == null || !_newArray.Contains(originalValue))
                    {
                        _removed.Add(originalValue);
                    }
                    else
                    {
                        _existing.Add(originalValue);
                    }
                }
                if (lengthNew > i)
                {
                    var newValue = _newArray[i];
                    if (_originalArray == null || !_originalArray.Contains(newValue))
                    {
                        _added.Add(newValue);
                    }
                }
            }
        }
    }

    public class ArrayComparisonResults
    {
        private Array _added;
        private Array _removed;
        private Array _existing;

        public ArrayComparisonResults(Array added, Array removed, Array existing)
        {
            _added = added;
            _removed = removed;
            _existing = existing;
        }

        public Array Removed
        {
            get { return _removed; }
            set { _removed = value; }
        }

        public Array Added
        {
            get { return _added; }
            set { _added = value; }
        }

        public Array Existing
        {
            get { return _existing; }
            set { _existing = value; }
        }
    }

    /// <summary>
    /// Static services for array handling
    /// </summary>
    public static class ArrayUtils
    {
        /// <summary>
        /// A private sentinel object that stands in for null elements as a dictionary key, so it
        /// cannot collide with any real element.
        /// </summary>
        private static readonly object NullKey = new object();

        /// <summary>
        /// Tells if the array is null or empty.
        /// </summary>
        public static bool IsNullOrEmpty(Array array)
        {
            return GetLength(array) <= 0;
        }

        public static int GetLength(Array array)
        {
            if (array == null)
            {
                return 0;
            }

            return array.Length;
        }

        [ScriptIgnoreGenericArguments]
        public static T[] ToArray<T>(IEnumerable<T> source)
        {
            return EnumerableExtensions.ToArray(source);
        }

        public static int IndexOf<T>(this T[] array, T value)
        {
            return Array.IndexOf(array, value);
        }

        public static int IndexOf(Array array, object value)
        {
            return Array.IndexOf(array, value);
        }

        /// <summary>
        /// The array keeps its length and only the first match moves. Removing b from [a,b,c] gives
        /// [a,c,null], or 0 instead of null in an int array. A missing value returns false and
        /// leaves the array unchanged.
        /// </summary>
        public static bool Remove(Array array, object value)
        {
            // Arrays are fixed size, so the elements after the value move down one place and the
            // last position is cleared.
            var list = (IList)array;
            var index = list.IndexOf(value);

            if (index < 0)
            {
                return false;
            }

            Array.Copy(array, index + 1, array, index, array.Length - index - 1);
            Array.Clear(array, array.Length - 1, 1);

            return true;
        }

        /// <summary>
        /// Makes a new array with the elements of the given arrays added together.
        /// </summary>
        public static Array Join(Array array, Array array2)
        {
            if (array == null && array2 == null)
            {
                return null;
            }
            // When only one side is null, that same array is returned, not a copy, so later
            // changes to it show through.
            if (array != null && array2 == null)
            {
                return array;
            }
            if (array == null && array2 != null)
            {
                return array2;
            }
            return EnumerableExtensions.ToArray(array.Cast<object>().Concat(array2.Cast<object>()));
        }

        /// <summary>
        /// Duplicates already in a are kept; a value from b is skipped only if the list already has
        /// it, including values taken from b earlier. For example, a [1,1] and b [1,2,2] give
        /// [1,1,2].
        /// </summary>
        public static Array JoinUnique(Array a, Array b)
        {
            var joinedList = new List<object>(a.Cast<object>());
            var addedArray = EnumerableExtensions.ToArray(b.Cast<object>());
            var l = b.Length;
            for (var i = 0; i < l; i++)
            {
                var addedValue = addedArray[i];
                if (joinedList.IndexOf(addedValue) < 0)
                {
                    joinedList.Add(addedValue);
                }
            }

            return ListUtils.CastToArray(joinedList);
        }

        /// <summary>
        /// Positions from startIndex up to but not including endIndex take newData values in order
        /// until newData runs out; every other position copies baseData at the same index. When
        /// allowDuplicates is false, a base value that also appears in newData becomes null.
        /// Example: length 4, base [c,b,c,d], new [x,c], range 1 to 3 gives [null,x,c,d]. When
        /// baseData is not null, it must have at least length elements.
        /// </summary>
        public static Array Merge(int length, Array baseData, Array newData, int startIndex, int endIndex, bool allowDuplicates)
        {
            var l = new object[length];
            var bd = (object[])baseData;
            var nd = (object[])newData;

            var inserted = 0;
            var insertLength = newData.Length;

            for (var i = 0; i < length; i++)
            {
                if (i >= startIndex && i < endIndex && inserted < insertLength)
                {
                    l[i] = nd[inserted++];
                }
                else
                {
                    if (bd != null)
                    {
                        if (allowDuplicates || !nd.Contains(bd[i]))
                        {
                            l[i] = bd[i];
                            continue;
                        }
                    }

                    l[i] = null;
                }
            }

            return l;
        }

        /// <summary>
        /// Returns the values of the right array that occur in the left one, in the right array's
        /// order and with the right array's repeats. Returns null if either array is null or empty.
        /// Both arguments must be arrays for the casts to succeed.
        /// </summary>
        public static Array GetMatchingValues(object leftArray, object rightArray)
        {
            var la = (IList)leftArray;
            var ra = (IList)rightArray;

            if (IsNullOrEmpty((Array)la) || IsNullOrEmpty((Array)ra))
            {
                return null;
            }
            var matches = new List<object>();

            var l = ra.Count;
            for (var i = 0; i < l; i++)
            {
                var index = EnumerableUtils.IndexOf(la, ra[i]);
                // A null or negative index counts as no match.
                if (index != null && index.Value >= 0)
                {
                    matches.Add(ra[i]);
                }
            }

            return matches.ToArray();
        }

        public static Array GetRemovedValues(Array orginalArray, Array newArray)
        {

            if (orginalArray == null)
            {
                // A null original becomes an empty array. A null result from Compare means nothing
                // was added or removed, and it is mapped to an empty array, so the caller never
                // receives null.
                orginalArray = new object[0];
            }
            var comparer = new ArrayComparer(orginalArray, newArray);

            var results = comparer.Compare();
            if (results != null)
            {
                return results.Removed;
            }

            return new object[0];
        }

        private static bool CompareDoubleArrays(object a, object b)
        {
            return CompareWithDelegate((Array)a, (Array)b, ObjectUtils.EqualsComparison);
        }

        public static bool Compare(Array a, Array b)
        {
            return CompareWithDelegate(a, b, ObjectUtils.EqualsComparison);
        }

        /// <summary>
        /// Equal lengths plus an equal count for every key of the first array prove both arrays
        /// hold the same elements as a multiset. For example, [1,1,2] and [1,2,2] fail because 1
        /// occurs twice in the first but once in the second.
        /// </summary>
        public static bool CompareIgnoreOrder(Array a, Array b)
        {
            if (GetLength(a) != GetLength(b))
            {
                return false;
            }

            var firstDictionnary = ArrayToDictionnary(a);
            var secondDictionnary = ArrayToDictionnary(b);

            foreach (var firstDictionnaryItem in firstDictionnary)
            {
                if (!secondDictionnary.ContainsKey(firstDictionnaryItem.Key))
                {
                    return false;
                }

                // Each element must occur as often in both arrays.
                if (firstDictionnaryItem.Value != secondDictionnary[firstDictionnaryItem.Key])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Maps each distinct element to how often it occurs, using the element's own Equals and
        /// GetHashCode.
        /// </summary>
        private static Dictionary<object, int> ArrayToDictionnary(Array array)
        {
            var result = new Dictionary<object, int>();
            if (array == null)
            {
                return result;
            }
            var e = array.GetEnumerator();
            while (e.MoveNext())
            {
                // Dictionary keys may not be null, so null elements are counted under NullKey.
                var key = e.Current ?? NullKey;
                if (result.ContainsKey(key))
                {
                    result[key] += 1;
                }
                else
                {
                    result[key] = 1;
                }
            }

            return result;
        }

        /// <summary>
        /// Compares arrays and returns with the elements that are missing
        /// or added in the new array.
        /// </summary>
        public static ArrayComparisonResults CompareUnordered(Array orginalArray, Array newArray)
        {
            var comparer = new ArrayComparer(orginalArray, newArray);
            if (comparer == null)
            {
                return null;
            }

            return comparer.Compare();
        }

        public static bool CompareWithDelegate(Array a, Array b, ComparisonDelegate comparison)
        {
            // Two null arrays are equal and a single null array is unequal to anything, before any
            // lengths are read.
            if(a == null || b == null)
            {
                return a == b;
            }
            if (a.Length != b.Length)
            {
                return false;
            }

            var firstEnumerator = a.GetEnumerator();
            var secondEnumerator = b.GetEnumerator();

            while (firstEnumerator.MoveNext() && secondEnumerator.MoveNext())
            {
                if (!ObjectUtils.NullCheckComparisonExecutor(firstEnumerator.Current, secondEnumerator.Current, comparison))
                {
                    return false;
                }
            }

            return !firstEnumerator.MoveNext() && !secondEnumerator.MoveNext();
        }

        /// <summary>
        /// Each pair of inner arrays is compared element by element through CompareWithDelegate, so
        /// nesting goes one level deep.
        /// </summary>
        public static bool CompareDoubleArray(Array[] a, Array[] b)
        {
            return CompareWithDelegate(a, b, CompareDoubleArrays);
        }

        /// <summary>
        /// The copy is always an object[], whatever the source element type. Array.Copy throws if
        /// startIndex plus count runs past the source.
        /// </summary>
        public static Array Copy(Array array, int startIndex, int count)
        {
            Array newArray = new object[count];
            Array.Copy(array, startIndex, newArray, 0, count);
            return newArray;
        }

        [ScriptIgnoreGenericArguments]
        public static bool Contains<T>(T[] array, T value)
        {
            if(array == null)
            {
                return false;
            }
            return array.Contains(value);
        }

        public static object[] Empty()
        {
            return new object[0];
        }
    }
}
