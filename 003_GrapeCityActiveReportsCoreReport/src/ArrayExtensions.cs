/*
 * Extension methods that give List<T> and T[] the array operations of JavaScript: concat, every,
 * filter, map, reduce, slice, splice, push and pop, among others. Some build and return a new list
 * and leave their input alone: concat, filter, Map and slice. Others change the receiver in place
 * and return it or its new length: reverse, Sort, splice, Push, Pop, shift, unshift and setLength.
 * slice and splice count negative indices back from the end and clamp them into range. The reduce
 * and reduceRight overloads share one rule: with no seed, or a null seed, the first or last
 * element becomes the seed, and an empty list throws InvalidOperationException.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal static partial class ArrayExtensions
    {
        /// <summary>
        /// Resolves to the List&lt;T&gt; overload below with an empty second list, so the result is
        /// a new list holding a's elements; later changes to it do not touch a.
        /// </summary>
        public static List<T> concat<T>(this List<T> a)
        {
            return a.concat(new List<T>());
        }

        /// <summary>
        /// The loose elements are wrapped in a list and appended after a copy of a, so
        /// [1].concat(2, 3) gives [1, 2, 3].
        /// </summary>
        public static List<T> concat<T>(this List<T> a, params T[] b)
        {
            return a.concat(b.ToList());
        }

        /// <summary>
        /// Flattens every list in b, in argument order, into one buffer and then appends it, so
        /// [1].concat([2, 3], [4]) gives [1, 2, 3, 4].
        /// </summary>
        public static List<T> concat<T>(this List<T> a, params List<T>[] b)
        {
            var c = new List<T>();
            foreach (var list in b)
            {
                c.AddRange(list);
            }
            return a.concat(c);
        }

        public static List<T> concat<T>(this List<T> a, List<T> b)
        {
            // Starts from a copy of a, so neither a nor b is modified.
            var c = new List<T>(a);
            c.AddRange(b);
            return c;
        }

        public static bool every<T>(this List<T> a, Func<T, bool> b)
        {
            // Like Enumerable.All, this returns true for an empty list.
            return a.All(b);
        }

        public static bool every<T>(this List<T> a, Func<T, int, bool> b)
        {
            // n is read once, so elements that b appends during the loop are not visited; an empty
            // list returns true.
            for (int i = 0, n = a.Count; i < n; ++i)
            {
                if (!b(a[i], i))
                    return false;
            }
            return true;
        }

        public static bool every<T>(this T[] a, Func<T, bool> b)
        {
            foreach (var item in a)
            {
                if (!b(item))
                    return false;
            }
            return true;
        }

        public static bool every<T>(this T[] a, Func<T, int, bool> b)
        {
            for (int i = 0, n = a.Length; i < n; ++i)
            {
                if (!b(a[i], i))
                    return false;
            }
            return true;
        }

        public static List<T> filter<T>(this List<T> a, Func<T, bool> b)
        {
            // The result is a new list, and the source keeps all its elements.
            return new List<T>(a.Where(b));
        }

        public static List<T> filter<T>(this List<T> a, Func<T, int, bool> b)
        {
            // The index given to b is the element's position in the source list, not in the
            // result.
            return new List<T>(a.Where(b));
        }

        public static List<T> filter<T>(this T[] a, Func<T, bool> b)
        {
            return new List<T>(a.Where(b));
        }

        public static T Find<T>(this List<T> a, Predicate<T> b)
        {
            // Inside this body the instance method List<T>.Find is chosen over the extension, so a
            // miss returns default(T).
            return a.Find(b);
        }

        public static int findIndex<T>(this List<T> a, Predicate<T> b)
        {
            // Returns -1 when no element matches.
            return a.FindIndex(b);
        }

        public static void forEach<T>(this List<T> a, Action<T> b)
        {
            a.ForEach(b);
        }

        public static void forEach<T>(this List<T> a, Action<T, int> b)
        {
            // Count is read again on each pass, so elements appended by b are visited too.
            for (int i = 0; i < a.Count; ++i)
            {
                b(a[i], i);
            }
        }

        public static bool includes<T>(this List<T> a, T b)
        {
            return a.Contains(b);
        }

        public static bool includes<T>(this List<T> a, T b, int c)
        {
            // Searches from index c to the end; a c greater than Count makes IndexOf throw
            // ArgumentOutOfRangeException.
            return (a.IndexOf(b, c) >= 0);
        }

        public static int indexOf<T>(this List<T> a, T b)
        {
            return indexOf(a, b, 0);
        }

        public static int indexOf<T>(this List<T> a, T b, int c)
        {
            return a.IndexOf(b, c);
        }

        public static int indexOf<T>(this T[] a, T b)
        {
            return indexOf(a, b, 0);
        }

        public static int indexOf<T>(this T[] a, T b, int c)
        {
            // Array.IndexOf returns -1 when b is absent at or after c.
            return Array.IndexOf(a, b, c);
        }

        public static string Join<T>(this List<T> a)
        {
            // Uses a comma as the separator, as JavaScript's join does.
            return Join(a, ",");
        }

        public static string Join<T>(this List<T> a, string b)
        {
            return string.Join(b, ToStringList(a));
        }

        public static int lastIndexOf<T>(this List<T> a, T b)
        {
            // Starts the backward search at the last index, so the whole list is searched.
            return lastIndexOf(a, b, a.Count - 1);
        }

        public static int lastIndexOf<T>(this List<T> a, T b, int c)
        {
            return a.LastIndexOf(b, c);
        }

        /// <summary>
        /// The result type U comes first, so callers that name the types explicitly write
        /// Map&lt;Result, Source&gt;.
        /// </summary>
        public static List<U> Map<U, T>(this List<T> a, Func<T, U> b)
        {
            var list = new List<U>();
            foreach (var item in a)
            {
                list.Add(b(item));
            }
            return list;
        }

        public static List<U> Map<U, T>(this List<T> a, Func<T, int, U> b)
        {
            var list = new List<U>();
            for (int i = 0; i < a.Count; ++i)
            {
                list.Add(b(a[i], i));
            }
            return list;
        }

        public static List<U> Map<U, T>(this T[] a, Func<T, U> b)
        {
            var list = new List<U>();
            foreach (var item in a)
            {
                list.Add(b(item));
            }
            return list;
        }

        public static List<U> Map<U, T>(this T[] a, Func<T, int, U> b)
        {
            var list = new List<U>();
            for (int i = 0; i < a.Length; ++i)
            {
                list.Add(b(a[i], i));
            }
            return list;
        }

        public static T Pop<T>(this List<T> a)
        {
            // An empty list returns default(T) and does not throw, so a null or 0 result can mean
            // either empty or a stored default.
            T t = default(T);
            int num = a.Count - 1;

            if (num < 0)
                return t;

            var result = a[num];
            a.RemoveAt(num);

            return result;
        }

        /// <summary>
        /// Returns the new Count, as JavaScript's push does; an explicit null argument appends one
        /// default(T) and does not throw.
        /// </summary>
        public static int Push<T>(this List<T> a, params T[] b)
        {
            if (b == null)
                a.Add(default(T));
            else
                a.AddRange(b);
            return a.Count;
        }

        /// <summary>
        /// fromFirst is true here, so the first element always seeds the fold, even when T is a
        /// value type whose default is not null.
        /// </summary>
        public static T reduce<T>(this List<T> a, Func<T, T, T> b) => a.ReduceCore<T, T>(b, default(T), true);
        /// <summary>
        /// For reference types the default seed is null, which takes the same path as the unseeded
        /// overload; for value types a seed of 0 is folded from index 0.
        /// </summary>
        public static T reduce<T>(this List<T> a, Func<T, T, T> b, T initVal = default(T)) => a.ReduceCore<T, T>(b, initVal);
        /// <remarks>初始值为不同类型（具有父类关系）时需要调用此泛型方法</remarks>
        public static T1 reduce<T1, T>(this List<T> a, Func<T1, T, T1> b, T1 initVal = default(T1)) => a.ReduceCore<T1, T>(b, initVal);
        /// <summary>
        /// Unseeded form; the first element is converted to T1 before it becomes the seed.
        /// </summary>
        public static T1 reduce<T1, T>(this List<T> a, Func<T1, T, T1> b) => a.ReduceCore<T1, T>(b, default(T1), true);

        /// <summary>
        /// Shared fold for the non-indexed reduce overloads. Example: [1, 2, 3] with (x, y) =&gt; x
        /// + y and no seed takes 1 as the seed, then folds from index 1 to get 3 and then 6.
        /// </summary>
        private static T0 ReduceCore<T0, T1>(this List<T1> a, Func<T0, T1, T0> b, T0 initVal = default(T0), bool fromFirst = false)
        {
            var list = a;

            // An empty list has no element to seed from, so it throws InvalidOperationException
            // rather than returning a meaningless default.
            if (fromFirst || initVal == null)
            {
                if (list.Count == 0)
                    throw new InvalidOperationException();
            }

            int i = 0;

            if ((fromFirst || initVal == null) && list.Count > 0)
            {
                // A first element whose runtime type already fits T0 is cast directly; otherwise
                // Convert.ChangeType is tried, which needs the element to be IConvertible.
                if (typeof(T0).IsAssignableFrom(list[0].GetType()))
                    initVal = (T0)(object)list[0];
                else
                    initVal = (T0)Convert.ChangeType(list[0], typeof(T0));

                // The element used as the seed is skipped so that it is not folded twice.
                i += 1;
            }

            var result = initVal;

            for (; i < list.Count; ++i)
            {
                result = b(result, list[i]);
            }
            return result;
        }

        /// <summary>对应于ReduceLeft方法，返回累积结果,枚举list</summary>
        /// <param name="b">用于向上一次的值添加新值,回调函数中可获取当前循环的索引</param>
        /// <param name="initVal">如果initVal值为空则自动从list中获取第一个元素</param>
        /// <remarks>对应JS中传入索引的reduce</remarks>
        public static T reduce<T>(this List<T> a, Func<T, T, int, T> b, T initVal = default(T), bool fromFirst = false)
        {
            // Same seeding rule as ReduceCore, but no conversion is needed because the seed and
            // the elements share type T.
            var list = a;

            if (fromFirst || initVal == null)
            {
                if (list.Count == 0)
                    throw new InvalidOperationException();
            }

            int i = 0;

            if ((fromFirst || initVal == null) && list.Count > 0)
            {
                initVal = list[0];
                // When the list seeds itself, the first call to b receives index 1, not 0.
                i += 1;
            }

            var result = initVal;

            for (; i < list.Count; ++i)
            {
                result = b(result, list[i], i);
            }
            return result;
        }
        /// <summary>
        /// fromFirst is forced, so value-type lists also seed from their first element.
        /// </summary>
        public static T reduce<T>(this List<T> a, Func<T, T, int, T> b) => a.reduce(b, default(T), true);

        /// <summary>对应于ReduceLeft方法，返回累积结果,枚举list</summary>
        /// <param name="b">用于向上一次的值添加新值,回调函数中可获取当前循环的索引</param>
        /// <param name="initVal">如果initVal值为空则不能自动从list中获取第一个元素</param>
        /// <remarks>对应JS中传入索引的reduce</remarks>
        public static U reduce<U, T>(this List<T> a, Func<U, T, int, U> b, U initVal = default(U))
        {
            // Unlike the overloads above, this one never takes the seed from the list, so a null
            // seed on a non-empty list is passed to b as the accumulator at index 0.
            var list = a;

            // A null seed only triggers the empty-list throw; with a non-null seed an empty list
            // returns that seed unchanged.
            if (initVal == null)
            {
                if (list.Count == 0)
                    throw new InvalidOperationException();
            }

            var result = initVal;

            for (int i = 0; i < list.Count; ++i)
            {
                result = b(result, list[i], i);
            }

            return result;
        }

        /// <params name="T">泛型参数T表明list参数的类型和Func的第二个参数类型是完全匹配的</params>
        public static T reduceRight<T>(this List<T> a, Func<T, T, T> b, T initVal = default(T), bool fromFirst = false)
        {
            // Mirror of reduce: the fold walks from the end toward index 0.
            var list = a;

            if (fromFirst || initVal == null)
            {
                if (list.Count == 0)
                    throw new InvalidOperationException();
            }

            int i = list.Count - 1;

            if ((fromFirst || initVal == null) && list.Count > 0)
            {
                // With no usable seed the last element seeds the fold, and the walk starts at
                // Count - 2. For [1, 2, 3] and (acc, x) => acc - x this gives 3 - 2 - 1 = 0.
                initVal = list[list.Count - 1];
                i -= 1;
            }

            var result = initVal;

            for (; i >= 0; --i)
            {
                result = b(result, list[i]);
            }
            return result;
        }
        /// <summary>
        /// fromFirst is forced, so the last element always seeds the fold.
        /// </summary>
        public static T reduceRight<T>(this List<T> a, Func<T, T, T> b) => a.reduceRight(b, default(T), true);

        /// <summary>
        /// 对应于ReduceRight方法，不同在于该方法返回累积结果并且可以获取索引
        /// </summary>
        /// <param name="b">用于向上一次的值添加新值,回调函数中可获取当前循环的索引</param>
        /// <param name="initVal">如果initVal值为空则自动从list中获取最后一个元素</param>
        /// <remarks>对应JS中传入索引的reduceRight</remarks>
        /// <params name="T">泛型参数T表明list参数的类型和Func的第二个参数类型是完全匹配的</params>
        public static T reduceRight<T>(this List<T> a, Func<T, T, int, T> b, T initVal = default(T), bool fromFirst = false)
        {
            var list = a;

            if (fromFirst || initVal == null)
            {
                if (list.Count == 0)
                    throw new InvalidOperationException();
            }

            int i = list.Count - 1;

            if ((fromFirst || initVal == null) && list.Count > 0)
            {
                // When the last element is the seed, the first index given to b is Count - 2.
                initVal = list[list.Count - 1];
                i -= 1;
            }

            var result = initVal;

            for (; i >= 0; --i)
            {
                result = b(result, list[i], i);
            }
            return result;
        }
        /// <summary>
        /// Unseeded form of the indexed reduceRight.
        /// </summary>
        public static T reduceRight<T>(this List<T> a, Func<T, T, int, T> b) => a.reduceRight(b, default(T), true);

        /// <summary>
        /// 对应于ReduceRight方法，不同在于该方法返回累积结果并且可以获取索引
        /// </summary>
        /// <param name="b">用于向上一次的值添加新值,回调函数中可获取当前循环的索引</param>
        /// <param name="initVal">如果initVal值为空则不能自动从list中获取最后一个元素</param>
        /// <remarks>对应JS中传入索引的reduceRight</remarks>
        public static U reduceRight<U, T>(this List<T> a, Func<U, T, int, U> b, U initVal = default(U))
        {
            // As with the indexed reduce<U, T>, the seed never comes from the list; every element,
            // from Count - 1 down to 0, is passed to b.
            var list = a;

            if (initVal == null)
            {
                if (list.Count == 0)
                    throw new InvalidOperationException();
            }

            var result = initVal;

            for (int i = list.Count - 1; i >= 0; --i)
            {
                result = b(result, list[i], i);
            }

            return result;
        }

        public static List<T> reverse<T>(this List<T> a)
        {
            // Reverses a in place and returns the same instance, not a copy.
            a.Reverse();
            return a;
        }

        public static T shift<T>(this List<T> a)
        {
            // An empty list returns default(T) and does not throw; otherwise every remaining
            // element shifts down by one index.
            if (a.Count == 0)
                return default(T);
            var result = a[0];
            a.RemoveAt(0);
            return result;
        }

        public static List<T> slice<T>(this List<T> a)
        {
            return a.slice(0, a.Count);
        }

        public static List<T> slice<T>(this List<T> a, int b)
        {
            return a.slice(b, a.Count);
        }

        /// <summary>
        /// Negative b and c count back from the end, and both are clamped to [0, Count]. With Count
        /// 5, slice(-2) gives b = 3 and c = 5, so the last two elements are returned. slice(3, 1)
        /// returns an empty list because the length is clamped to 0.
        /// </summary>
        public static List<T> slice<T>(this List<T> a, int b, int c)
        {
            var list = a;

            if (b < 0)
            {
                b = Math.Max(0, list.Count + b);
            }
            b = Math.Min(b, list.Count);

            if (c < 0)
            {
                c = Math.Max(0, list.Count + c);
            }
            c = Math.Min(c, list.Count);

            return list.GetRange(b, Math.Max(0, c - b));
        }

        public static List<T> slice<T>(this T[] a)
        {
            return a.slice(0, a.Length);
        }

        public static List<T> slice<T>(this T[] a, int b)
        {
            return a.slice(b, a.Length);
        }

        public static List<T> slice<T>(this T[] a, int b, int c)
        {
            // The array is copied to a list first, so the result never shares storage with a.
            return a.ToList().slice(b, c);
        }

        public static bool AnyMatch<T>(this List<T> a, Func<T, bool> b)
        {
            return a.Any(b);
        }

        public static bool AnyMatch<T>(this List<T> a, Func<T, int, bool> b)
        {
            // Stops at the first match; an empty list returns false.
            var list = a;

            for (int i = 0; i < list.Count; ++i)
            {
                if (b(list[i], i))
                    return true;
            }

            return false;
        }

        public static List<T> Sort<T>(this List<T> a, IComparer<T> b = null)
        {
            if (b == null)
            {
                // OrderBy is a stable sort, so equal elements keep their order. ToList fully
                // evaluates the result before Clear, which would otherwise empty the source while
                // it was still being read. With no comparer, T needs a default ordering, or
                // sorting throws.
                var list = a.OrderBy(i => i).ToList();
                a.Clear();
                a.AddRange(list);
                return a;
            }

            else
            {
                // The sorted elements replace the contents of a, so the caller's list instance is
                // sorted in place and also returned.
                var list = a.OrderBy(i => i, b).ToList();
                a.Clear();
                a.AddRange(list);
                return a;
            }
        }

        public static List<T> Sort<T>(this List<T> a, Func<T, T, double> b)
        {
            // The numeric comparison is wrapped in DelegateComparer and handed to the IComparer
            // overload.
            var c = new DelegateComparer<T>(b);
            return Sort(a, c);
        }

        public static List<T> Sort<T>(this List<T> a, Comparison<T> b)
        {
            var c = new DelegateComparer<T>(b);
            return Sort(a, c);
        }

        /// <summary>
        /// Removes c elements starting at b, inserts d there, and returns the removed elements. A
        /// null b starts at Count, so nothing is removed and d is appended; a null c removes
        /// everything from b to the end. Example: on [a, b, c, d, e], splice(1, 2, x) returns [b,
        /// c] and leaves [a, x, d, e].
        /// </summary>
        public static List<T> splice<T>(this List<T> a, int? b, int? c = null, params T[] d)
        {
            var arr = a;

            var beginIndex = b == null ? arr.Count : b.Value;

            if (beginIndex < 0)
            {
                beginIndex = Math.Max(0, arr.Count + beginIndex);
            }
            beginIndex = Math.Min(beginIndex, arr.Count);

            var deleteCount = c == null ? arr.Count : c.Value;

            deleteCount = Math.Max(0, deleteCount);
            // The delete count is clamped so that a negative count removes nothing and the range
            // never runs past the end.
            deleteCount = Math.Min(deleteCount, arr.Count - beginIndex);

            var removed = arr.GetRange(beginIndex, deleteCount);

            arr.RemoveRange(beginIndex, deleteCount);

            arr.InsertRange(beginIndex, d);

            return removed;
        }

        public static int unshift<T>(this List<T> a, params T[] b)
        {
            // Elements keep their argument order at the front, so [3].unshift(1, 2) gives [1, 2,
            // 3].
            a.InsertRange(0, b);
            return a.Count;
        }

        public static List<T> valueOf<T>(this List<T> a)
        {
            // Returns the same instance, not a copy.
            return a;
        }

        public static string toString<T>(this List<T> a)
        {
            // Produces the same text as Join() with no separator argument.
            return string.Join(",", ToStringList(a));
        }

        public static List<U> asArray<U>(this System.Collections.IList a)
        {
            // An existing List<U> is returned as is, so changes to the result also change a.
            var b = a as List<U>;
            if (b != null) return b;

            if (a.Count == 0) return new List<U>();

            // Any element that is not a U makes Cast throw InvalidCastException while the list is
            // built.
            return a.Cast<U>().ToList();
        }

        public static T[] toArray<T>(this List<T> a)
        {
            return a.ToArray();
        }

        /// <summary>
        /// An empty input yields a new zero-length U[]. When U is not assignable from T, each
        /// element goes through Cast&lt;U&gt; into a new array; otherwise the as cast reuses the
        /// input array without copying.
        /// </summary>
        public static U[] toArray<U, T>(this T[] a)
        {
            var len = a.Length;
            var type = typeof(U);

            if (len == 0) return new U[0];

            if (type.IsAssignableFrom(typeof(T)) == false)
                return a.Cast<U>().ToArray();

            return (object)a as U[];
        }

        public static void setLength<T>(this List<T> a, double b)
        {
            // A negative length throws ArgumentException.
            if (b < 0.0)
                throw new ArgumentException();

            var oldLen = a.Count;

            if (b < oldLen)
            {
                // Shrinking truncates the fractional part: with Count 5 and b = 2.5, the elements
                // from index 2 onward are removed, leaving 2.
                a.RemoveRange((int)b, oldLen - (int)b);
                return;
            }

            if (b > oldLen)
            {
                // Growing compares i with the double b, so a fraction rounds up: with Count 1 and
                // b = 2.5, indices 1 and 2 are filled with default(T), giving Count 3.
                for (int i = oldLen; i < b; ++i)
                {
                    a.Add(default(T));
                }
            }
        }

        public static List<T> initialize<T>(this List<T> a, double b)
        {
            // Resizes a in place and returns the same instance.
            a.setLength(b);
            return a;
        }

        public static T Get<T>(this List<T> a, int b)
        {
            return a[b];
        }

        public static T Get<T>(this List<T> a, double b)
        {
            // The (int) cast truncates toward zero, so 2.9 reads index 2; an out-of-range index
            // throws ArgumentOutOfRangeException.
            return a[(int)b];
        }

        public static T Get<T>(this List<T> a, double? b)
        {
            // A null index throws ArgumentException rather than being treated as 0.
            if (b == null)
                throw new ArgumentException();
            return a.Get(b.Value);
        }

        public static T Get<T>(this T[] a, int b)
        {
            return a[b];
        }

        public static T Get<T>(this T[] a, double b)
        {
            return a[(int)b];
        }

        public static void Set<T>(this List<T> a, double b, T c)
        {
            // Replaces an existing element only; unlike a JavaScript array, the list does not
            // grow, and an index at or past Count throws.
            a[(int)b] = c;
        }

        public static void Set<T>(this List<T> a, int b, T c)
        {
            a[b] = c;
        }

    }
}
