/*
 * Adapts a delegate to both the generic and the non-generic comparer interfaces. A constructor
 * stores either a Func that returns a double or a Comparison. Compare calls whichever is set and
 * reduces its result to one of three ints. The object overloads cast their arguments to T and
 * forward to Compare.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    #pragma warning disable 1591

    internal class DelegateComparer<T> : IComparer<T>, IComparer
    {
        private readonly Func<T, T, double> compareFunc;

        private readonly Comparison<T> comparison;

        private readonly IComparer comparer;

        /// <summary>
        /// Each constructor throws ArgumentNullException on a null delegate, so every instance
        /// holds exactly the delegate it was built with.
        /// </summary>
        public DelegateComparer(Func<T, T, double> compareFunc)
        {
            Func<T, T, double> func = compareFunc;
            if (!(compareFunc != null ? true : false))
            {
                throw new ArgumentNullException(TextResources.DecodeText("庨圪圮圹圍圻圈圍圻圈圃圽圉圻圹圿圮在", 59438));
            }
            this.compareFunc = func;
        }

        public DelegateComparer(Comparison<T> comparison)
        {
            Comparison<T> func = comparison;
            if (!(comparison != null ? true : false))
            {
                throw new ArgumentNullException(TextResources.DecodeText("庨圪圮圹圍圻圈圍圻圈圃圽圉圻圹圿圮在", 60334));
            }
            this.comparison = func;
        }

        public int Compare(T x, T y)
        {
            // The delegates are tried in field order; if none is set, result keeps this initial
            // value.
            double result = ChartDataLoader.GetDoubleValue(0);
            if (compareFunc != null)
            {
                result = compareFunc.Invoke(x, y);
            }
            else if (comparison != null)
            {
                result = comparison.Invoke(x, y);
            }
            else if (comparer != null)
            {
                result = comparer.Compare(x, y);
            }
            // Comparing against the reference value, rather than casting to int, keeps a
            // fractional result such as 0.25 from being truncated. A result above the reference
            // gives GetIntValue(1), below it gives -1, and equal gives GetIntValue(0).
            if (result > ChartDataLoader.GetDoubleValue(0))
            {
                return ChartDataLoader.GetIntValue(1);
            }
            if (result < ChartDataLoader.GetDoubleValue(0))
            {
                return -1;
            }
            return ChartDataLoader.GetIntValue(0);
        }

        public int CompareObjects(object x, object y)
        {
            // The casts throw InvalidCastException for arguments that are not T. When T is a value
            // type, unboxing null throws NullReferenceException.
            return Compare((T) x, (T) y);
        }

        int IComparer.Compare(object x, object y)
        {
            return this.CompareObjects(x, y);
        }
    }

    #pragma warning restore 1591
}
