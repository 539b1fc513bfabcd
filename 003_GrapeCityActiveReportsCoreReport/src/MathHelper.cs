/*
 * Wraps System.Math for int, double and nullable double arguments and keeps named constants plus
 * one shared random generator. Every double? overload swaps a null argument for loader entry 0
 * before doing the math, so null never throws here. The inverse hyperbolic functions are computed
 * from logarithm formulas rather than Math calls. The max and min families fold over their inputs
 * from a loader start value and stop with the entry-2 result at the first NaN. The MaxOf and MinOf
 * helpers call Math.Max and Math.Min directly and so have no such start value or early exit.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal static partial class MathHelper
    {
        /// <summary>
        /// One Random instance is created in the static constructor and shared by every call to
        /// random.
        /// </summary>
        private static readonly Random generator;
        public static readonly double E;
        public static readonly double PI;
        public static readonly double LN2;
        public static readonly double LN10;
        public static readonly double LOG2E;
        public static readonly double LOG10E;
        public static readonly double SQRT1_2;
        public static readonly double SQRT2;

        /// <summary>
        /// Runs once before first use and fills each constant from loader entries 7 through 14; the
        /// values come from the loader, not from Math.
        /// </summary>
        static MathHelper()
        {
            generator = new Random();
            E = ChartDataLoader.GetDoubleValue(7);
            PI = ChartDataLoader.GetDoubleValue(8);
            LN2 = ChartDataLoader.GetDoubleValue(9);
            LN10 = ChartDataLoader.GetDoubleValue(10);
            LOG2E = ChartDataLoader.GetDoubleValue(11);
            LOG10E = ChartDataLoader.GetDoubleValue(12);
            SQRT1_2 = ChartDataLoader.GetDoubleValue(13);
            SQRT2 = ChartDataLoader.GetDoubleValue(14);
        }

        public static double abs(int value)
        {
            return Math.Abs(value);
        }

        /// <summary>
        /// Math.Abs on a double cannot overflow, unlike Math.Abs(int.MinValue), so the int overload
        /// is safe to widen only because it calls the int version here.
        /// </summary>
        public static double abs(double? value)
        {
            if (!value.HasValue)
            {
                value = ChartDataLoader.GetDoubleValue(0);
            }
            return Math.Abs(value.Value);
        }

        public static double acos(int value)
        {
            return Math.Acos(value);
        }

        public static double acos(double? value)
        {
            if (!value.HasValue)
            {
                value = ChartDataLoader.GetDoubleValue(0);
            }
            return Math.Acos(value.Value);
        }

        /// <summary>
        /// Uses acosh(x) = ln(x + sqrt(x² − 1)); for x below 1 the square root is NaN, so the
        /// result is NaN, for example acosh(2) = ln(2 + 1.732) ≈ 1.317.
        /// </summary>
        public static double acosh(int value)
        {
            double number = value;
            return Math.Log(number + Math.Sqrt(number * number - 1.0));
        }

        public static double acosh(double? value)
        {
            if (!value.HasValue)
            {
                value = ChartDataLoader.GetDoubleValue(0);
            }
            double number = value.Value;
            return Math.Log(number + Math.Sqrt(number * number - 1.0));
        }

        public static double Asin(int value)
        {
            return Math.Asin(value);
        }

        public static double Asin(double? value)
        {
            if (!value.HasValue)
            {
                value = ChartDataLoader.GetDoubleValue(0);
            }
            return Math.Asin(value.Value);
        }

        /// <summary>
        /// Uses asinh(x) = ln(x + sqrt(x² + 1)), defined for every x; asinh(1) = ln(1 + 1.414) ≈
        /// 0.881.
        /// </summary>
        public static double asinh(int value)
        {
            double number = value;
            return Math.Log(number + Math.Sqrt(number * number + 1.0));
        }

        public static double asinh(double? value)
        {
            if (!value.HasValue)
            {
                value = ChartDataLoader.GetDoubleValue(0);
            }
            double number = value.Value;
            return Math.Log(number + Math.Sqrt(number * number + 1.0));
        }

        public static double Atan(int value)
        {
            return Math.Atan(value);
        }

        public static double Atan(double? value)
        {
            if (!value.HasValue)
            {
                value = ChartDataLoader.GetDoubleValue(0);
            }
            return Math.Atan(value.Value);
        }

        /// <summary>
        /// Uses atanh(x) = ½·ln((1 + x)/(1 − x)); x = 0.5 gives ½·ln 3 ≈ 0.549, x = 1 divides by
        /// zero and yields +Infinity, and |x| above 1 makes the log argument negative, giving NaN.
        /// </summary>
        public static double atanh(int value)
        {
            double number = value;
            return 0.5 * Math.Log((1.0 + number) / (1.0 - number));
        }

        public static double atanh(double? value)
        {
            if (!value.HasValue)
            {
                value = ChartDataLoader.GetDoubleValue(0);
            }
            double number = value.Value;
            return 0.5 * Math.Log((1.0 + number) / (1.0 - number));
        }

        /// <summary>
        /// Argument order is y then x, as in Math.Atan2, and each is defaulted separately when
        /// null.
        /// </summary>
        public static double atan2(double? y, double? x)
        {
            if (!y.HasValue)
            {
                y = ChartDataLoader.GetDoubleValue(0);
            }
            if (!x.HasValue)
            {
                x = ChartDataLoader.GetDoubleValue(0);
            }
            return Math.Atan2(y.Value, x.Value);
        }

        public static double ceil(double? value)
        {
            if (!value.HasValue)
            {
                value = ChartDataLoader.GetDoubleValue(0);
            }
            return Math.Ceiling(value.Value);
        }

        /// <summary>
        /// An int is already whole, so ceil and floor return it unchanged rather than going through
        /// Math.Ceiling.
        /// </summary>
        public static int ceil(int value)
        {
            return value;
        }

        /// <summary>
        /// Separate int, double and double? overloads keep calls with each argument type from being
        /// ambiguous or boxed.
        /// </summary>
        public static double cos(int value)
        {
            return Math.Cos(value);
        }

        public static double cos(double value)
        {
            return Math.Cos(value);
        }

        public static double cos(double? value)
        {
            if (!value.HasValue)
            {
                value = ChartDataLoader.GetDoubleValue(0);
            }
            return Math.Cos(value.Value);
        }

        public static double Cosh(double? value)
        {
            if (!value.HasValue)
            {
                value = ChartDataLoader.GetDoubleValue(0);
            }
            return Math.Cosh(value.Value);
        }

        public static double Exp(double? value)
        {
            if (!value.HasValue)
            {
                value = ChartDataLoader.GetDoubleValue(0);
            }
            return Math.Exp(value.Value);
        }

        public static double floor(double? value)
        {
            if (!value.HasValue)
            {
                value = ChartDataLoader.GetDoubleValue(0);
            }
            return Math.Floor(value.Value);
        }

        public static int floor(int value)
        {
            return value;
        }

        /// <summary>
        /// Math.Log gives −Infinity for 0 and NaN for a negative input; no check is added here.
        /// </summary>
        public static double log(double? value)
        {
            if (!value.HasValue)
            {
                value = ChartDataLoader.GetDoubleValue(0);
            }
            return Math.Log(value.Value);
        }

        public static double Log10(double? value)
        {
            if (!value.HasValue)
            {
                value = ChartDataLoader.GetDoubleValue(0);
            }
            return Math.Log10(value.Value);
        }

        /// <summary>
        /// Folds from loader entry 5; an empty array returns that start value unchanged, and values
        /// must not be null or Length throws.
        /// </summary>
        public static double max(params double?[] values)
        {
            double result = ChartDataLoader.GetDoubleValue(5);
            for (int index = ChartDataLoader.GetIntValue(0); index < values.Length; index += ChartDataLoader.GetIntValue(1))
            {
                double? item = values[index];
                double number = item.HasValue ? item.Value : ChartDataLoader.GetDoubleValue(0);
                // The first NaN ends the scan at once, so later values are never looked at.
                if (double.IsNaN(number))
                {
                    return ChartDataLoader.GetDoubleValue(2);
                }
                // The comparison keeps the larger value; ties keep the earlier one, which is the
                // same number.
                result = number > result ? number : result;
            }
            return result;
        }

        public static double max(params double[] values)
        {
            double result = ChartDataLoader.GetDoubleValue(5);
            for (int index = ChartDataLoader.GetIntValue(0); index < values.Length; index += ChartDataLoader.GetIntValue(1))
            {
                double number = values[index];
                if (double.IsNaN(number))
                {
                    return ChartDataLoader.GetDoubleValue(2);
                }
                result = number > result ? number : result;
            }
            return result;
        }

        /// <summary>
        /// Same fold over a List with foreach; a null list throws, and changing the list during the
        /// loop throws too.
        /// </summary>
        public static double max(List<double> values)
        {
            double result = ChartDataLoader.GetDoubleValue(5);
            foreach (double number in values)
            {
                if (double.IsNaN(number))
                {
                    return ChartDataLoader.GetDoubleValue(2);
                }
                result = number > result ? number : result;
            }
            return result;
        }

        /// <summary>
        /// Math.Max returns NaN if either input is NaN, unlike the max overloads, which return
        /// loader entry 2.
        /// </summary>
        internal static double MaxOfTwo(double first, double second)
        {
            return Math.Max(first, second);
        }

        /// <summary>
        /// Compares in two pairs and then the winners, for example (1, 5, 3, 2) gives 5 and 3 and
        /// then 5.
        /// </summary>
        internal static double MaxOfFour(double first, double second, double third, double fourth)
        {
            double firstPair = Math.Max(first, second);
            double secondPair = Math.Max(third, fourth);
            return Math.Max(firstPair, secondPair);
        }

        /// <summary>
        /// Mirror of max, folding from loader entry 6 and keeping the smaller value.
        /// </summary>
        public static double min(params double?[] values)
        {
            double result = ChartDataLoader.GetDoubleValue(6);
            for (int index = ChartDataLoader.GetIntValue(0); index < values.Length; index += ChartDataLoader.GetIntValue(1))
            {
                double? item = values[index];
                double number = item.HasValue ? item.Value : ChartDataLoader.GetDoubleValue(0);
                if (double.IsNaN(number))
                {
                    return ChartDataLoader.GetDoubleValue(2);
                }
                result = number < result ? number : result;
            }
            return result;
        }

        public static double min(params double[] values)
        {
            double result = ChartDataLoader.GetDoubleValue(6);
            for (int index = ChartDataLoader.GetIntValue(0); index < values.Length; index += ChartDataLoader.GetIntValue(1))
            {
                double number = values[index];
                if (double.IsNaN(number))
                {
                    return ChartDataLoader.GetDoubleValue(2);
                }
                result = number < result ? number : result;
            }
            return result;
        }

        public static double min(List<double> values)
        {
            double result = ChartDataLoader.GetDoubleValue(6);
            foreach (double number in values)
            {
                if (double.IsNaN(number))
                {
                    return ChartDataLoader.GetDoubleValue(2);
                }
                result = number < result ? number : result;
            }
            return result;
        }

        /// <summary>
        /// The int minimum is widened to double, so callers get a double even for integer inputs.
        /// </summary>
        internal static double MinOfIntegers(int first, int second)
        {
            return Math.Min(first, second);
        }

        internal static double MinOfTwo(double first, double second)
        {
            return Math.Min(first, second);
        }

        internal static double MinOfFour(double first, double second, double third, double fourth)
        {
            double firstPair = Math.Min(first, second);
            double secondPair = Math.Min(third, fourth);
            return Math.Min(firstPair, secondPair);
        }

        /// <summary>
        /// Each null operand is defaulted on its own before Math.Pow, so pow(null, null) uses entry
        /// 0 for both.
        /// </summary>
        public static double pow(double? value, double? exponent)
        {
            if (!value.HasValue)
            {
                value = ChartDataLoader.GetDoubleValue(0);
            }
            if (!exponent.HasValue)
            {
                exponent = ChartDataLoader.GetDoubleValue(0);
            }
            return Math.Pow(value.Value, exponent.Value);
        }

        /// <summary>
        /// Returns a value in [0, 1) from the shared generator.
        /// </summary>
        public static double random()
        {
            return generator.NextDouble();
        }

        /// <summary>
        /// AwayFromZero sends 2.5 to 3 and −2.5 to −3, whereas Math.Round's default would give 2
        /// and −2.
        /// </summary>
        public static double round(double? value)
        {
            if (!value.HasValue)
            {
                value = ChartDataLoader.GetDoubleValue(0);
            }
            return Math.Round(value.Value, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Math.Sign throws ArithmeticException for NaN; the result is widened from int to double.
        /// </summary>
        public static double Sign(double? value)
        {
            if (!value.HasValue)
            {
                value = ChartDataLoader.GetDoubleValue(0);
            }
            return Math.Sign(value.Value);
        }

        public static double sin(double? value)
        {
            if (!value.HasValue)
            {
                value = ChartDataLoader.GetDoubleValue(0);
            }
            return Math.Sin(value.Value);
        }

        public static double Sinh(double? value)
        {
            if (!value.HasValue)
            {
                value = ChartDataLoader.GetDoubleValue(0);
            }
            return Math.Sinh(value.Value);
        }

        /// <summary>
        /// A negative int gives NaN from Math.Sqrt rather than an exception.
        /// </summary>
        public static double sqrt(int value)
        {
            return Math.Sqrt(value);
        }

        public static double sqrt(double? value)
        {
            if (!value.HasValue)
            {
                value = ChartDataLoader.GetDoubleValue(0);
            }
            return Math.Sqrt(value.Value);
        }

        public static double tan(double? value)
        {
            if (!value.HasValue)
            {
                value = ChartDataLoader.GetDoubleValue(0);
            }
            return Math.Tan(value.Value);
        }

        public static double Tanh(double? value)
        {
            if (!value.HasValue)
            {
                value = ChartDataLoader.GetDoubleValue(0);
            }
            return Math.Tanh(value.Value);
        }

        /// <summary>
        /// Drops the fraction toward zero, so −2.7 becomes −2, whereas floor would give −3.
        /// </summary>
        public static double trunc(double? value)
        {
            if (!value.HasValue)
            {
                value = ChartDataLoader.GetDoubleValue(0);
            }
            return Math.Truncate(value.Value);
        }
    }
}
