using System.Collections.Generic;
using System.Linq;
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // Angle, rounding and list helpers that the chart geometry uses.
    internal static class MathHelpers
    {
        public const double TwoPi = 2 * Math.PI;

        public static double _degreeToRadian(double degree) => degree * Math.PI / 180;

        public static double _radianToDegree(double radian) => radian * 180 / Math.PI;

        // Sets the item at index, first growing the list with the fill value up to it.
        public static void _assignValueToArray<T>(List<T> list, double index, T value, T fill)
        {
            while (list.Count <= index)
            {
                list.Add(fill);
            }
            list[(int)index] = value;
        }

        // Rounds to the given number of decimals.
        public static double _toFixed(double value, double digits, bool asNumber) => Math.Round(value, (int)digits, MidpointRounding.AwayFromZero);

        public static bool _isInteger(double value) => !double.IsNaN(value) && !double.IsInfinity(value) && Math.Floor(value) == value;

        public static double _clamp(double value, double min, double max) => Math.Min(Math.Max(value, min), max);

        public static double _findMinValue(List<double> values) => values.Min();

        public static double _findMaxValue(List<double> values) => values.Max();

        public static string _toNonNullString(string value, string fallback) => value ?? fallback;
    }
}
