/*
 * Immutable chart point holding nullable x and y values and a negative-range flag, exposed through
 * the position accessors.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ChartPoint : IPointWithRange, IPosition
    {
        readonly Nullable<double> x;

        readonly Nullable<double> y;

        /// <summary>
        /// When any lower point has this flag set, IntersectingAreaSeries searches for boundary
        /// crossings.
        /// </summary>
        readonly bool hasNegativeRange;

        public ChartPoint(Nullable<double> xValue, Nullable<double> yValue, bool negativeRange)
        {
            x = xValue;
            y = yValue;
            hasNegativeRange = negativeRange;
        }

        public bool _hasNegativeRange
        {
            get
            {
                return hasNegativeRange;
            }
        }

        public Nullable<double> _getX()
        {
            return x;
        }

        public Nullable<double> _getY()
        {
            return y;
        }
    }
}
