using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // The linear scale calculator's range and tick steps.
    internal partial class ValueAxisScale
    {
        /// <summary>
        /// The data range with the custom ends put in place of the data's where they are given.
        /// </summary>
        public IScaleRange calculateCustomMinMax(double? min, double? max, double? customMin, double? customMax, bool adjustMin, bool adjustMax)
        {
            IScaleRange range = calculateMinMax(min, max);
            if (customMin.HasValue)
                range.MinValue = customMin;
            if (customMax.HasValue)
                range.MaxValue = customMax;
            return range;
        }

        /// <summary>
        /// The range widened to take in the origin, as the linear scale calculator widens it.
        /// </summary>
        public IScaleRange adjustMinMaxByOrigin(double min, double max, double origin)
            => new LinearAxisScale().adjustMinMaxByOrigin(min, max, origin);

        /// <summary>
        /// A round step (1, 2 or 5 times a power of ten) that splits the span into about the tick number given;
        /// 1 for an empty span.
        /// </summary>
        public double calculateMajorUnit(double span, double tickNumber)
        {
            if (!(span > 0) || !(tickNumber > 0) || double.IsInfinity(span))
                return 1;
            double raw = span / tickNumber;
            double magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double fraction = raw / magnitude;
            double step = fraction <= 1 ? 1 : fraction <= 2 ? 2 : fraction <= 5 ? 5 : 10;
            return step * magnitude;
        }

        /// <summary>
        /// The ticks from min to max, one unit apart; the last may pass max by less than the tolerance.
        /// </summary>
        public virtual List<double> calculateTicks(double? min, double? max, double unit, double tolerance)
        {
            List<double> ticks = new List<double>();
            if (!min.HasValue || !max.HasValue || !(unit > 0))
                return ticks;
            for (int i = 0; min.Value + i * unit <= max.Value + Math.Abs(tolerance); i++)
                ticks.Add(min.Value + i * unit);
            return ticks;
        }
    }
}
