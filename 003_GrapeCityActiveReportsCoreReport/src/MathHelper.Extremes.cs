using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // The members of MathHelper that its callers use and its file lacks: larger and smaller of values, and a cap.
    internal static partial class MathHelper
    {
        public static double smaller(double first, double second) => Math.Min(first, second);

        public static T smaller<T>(T first, T second) where T : IComparable<T> => first.CompareTo(second) <= 0 ? first : second;

        public static double larger(this double first, double second) => Math.Max(first, second);

        public static double Limit(double limit, double value) => Math.Min(limit, value);
    }
}
