using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ChartStatistics
    {
        /// <summary>
        /// A function that returns the value at a given percent rank of a data set, end points included.
        /// Corresponds to the MS Excel PERCENTILE.INC function.
        /// </summary>
        /// <param name="array"> Data set </param>
        /// <param name="k"> Percent rank </param>
        public static double? PercentileINC(List<double?> array, double k)
        {
            if (k < 0 || k > 1)
            {
                return double.NaN;
            }
            k *= 100;
            ArrayExtensions.Sort(array, (a, b) => (double)(a ?? 0) - (double)(b ?? 0));
            var index = k / 100 * (array.Count - 1);
            if (System.Math.Floor(index) == index)
            {
                return ArrayExtensions.Get(array, index);
            }
            else
            {
                var intPart = System.Math.Floor(index);
                var b1 = ArrayExtensions.Get(array, intPart);
                var b2 = ArrayExtensions.Get(array, intPart + 1);
                var fract = index - intPart;
                if (!b1.HasValue || !b2.HasValue)
                {
                    return null;
                }
                return b1 + (b2 - b1) * (fract);
            }
        }

        /// <summary>
        /// A function that returns the value at a given percent rank of a data set, end points excluded.
        /// Corresponds to the MS Excel PERCENTILE.EXC function.
        /// </summary>
        /// <param name="array"> Data set </param>
        /// <param name="k"> Percent rank </param>
        public static double? PercentileEXC(List<double?> array, double k)
        {
            var s = ArrayExtensions.Sort(array, (a, b) => (double)(a ?? 0) - (double)(b ?? 0));
            double index = (k) * (array.Count + 1) - 1;
            if (double.IsNaN(index))
            {
                return double.NaN;
            }
            var intPart = System.Math.Floor(index);

            if (intPart >= 0 && index <= s.Count - 1)
            {
                var b1 = ArrayExtensions.Get(s, intPart);
                var b2 = ArrayExtensions.Get(s, System.Math.Min(intPart + 1, s.Count - 1));
                var fract = index - intPart;
                if (b1 == null || b2 == null)
                {
                    return null;
                }
                return b1 + (b2 - b1) * fract;
            }
            else
            {
                return null;
            }
        }

        public static double Sum(List<double?> array)
        {
            if (array.Count == 0)
            {
                return 0d;
            }
            var members = ArrayExtensions.filter(array, a => a != null && !double.IsNaN((double)a));
            return ArrayExtensions.reduce(members, (a, b) => a + b, 0d) ?? 0d;
        }

        /// <summary>
        /// A function that calculates the average of a sum for an array of numbers.  
        /// Corresponds to the MS Excel AVERAGE function.
        /// </summary>
        public static double Average(List<double?> array)
        {
            var members = array.Where(a => a != null && !double.IsNaN((double)a)).ToList();
            if (members.Count > 0)
            {
                return Sum(members) / members.Count;
            }
            return 0d;
        }

        /// <summary>
        /// A function that returns the maximum value of an array of values.  
        /// Corresponds to the MS Excel MAX function.
        /// </summary>
        public static double Max(List<double?> array)
        {
            return MathHelper.max(ArrayExtensions.toArray(ArrayExtensions.filter(array, a => a != null && !double.IsNaN((double)a))));
        }

        /// <summary>
        /// A function that returns the minimum value of an array of values.  
        /// Corresponds to the MS Excel MIN function.
        /// </summary>
        public static double Min(List<double?> array)
        {
            return MathHelper.min(ArrayExtensions.toArray(ArrayExtensions.filter(array, a => a != null && !double.IsNaN((double)a))));
        }

        /// <summary>
        /// A function that calculates the median value of an array of numbers. This is that value in a list such that the 
        /// number of elements less than this value in the list is equal to the number greater than this value in the list.   
        /// Corresponds to the MS Excel MEDIAN function.
        /// </summary>
        public static double Median(List<double?> array)
        {
            if (array != null && array.Count > 0)
            {
                var ar = new List<double?>().Concat(array).ToList();
                ArrayExtensions.Sort(ar, (a, b) => (double)(b ?? 0) - (double)(a ?? 0));
                var n = ar.Count - 1;
                var one = ArrayExtensions.Get(ar, MathHelper.floor(n / 2.0));
                var two = ArrayExtensions.Get(ar, MathHelper.round(n / 2.0));
                if (one != null && two != null)
                {
                    return ((double)(one + two)) / 2.0;
                }
            }
            return double.NaN;
        }

        public static double Count(List<double?> array)
        {
            return array.Count;
        }
    }
}
