/*
 * Reports the bounds that a reference band adds to a plot's value range. getOverlayRange orders
 * the band's start and end, then writes them as the max and min of the X bounds when the option's
 * axis is X, and of the Y bounds for any other axis. Each end is kept only if it lies inside the
 * limits passed in, and a bound that is left out stays unset in the returned PlotBounds.
 */
using System;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ReferenceBandOverlayRange : IRangeCalculator
    {
        private readonly IReferenceBandOverlay _referenceBandOverlay;

        public IOverlayRange getOverlayRange(double? minX = null, double? maxX = null, double? minY = null, double? maxY = null)
        {
            PlotBounds result = new PlotBounds();
            ReferenceBandOption rboOption = _referenceBandOverlay._referenceBandOverlayDefinition()._getReferenceBandOverlayOption();
            // Ordering the ends makes the result independent of which one is larger: a start of 40
            // and an end of 10 give num 40 and num2 10.
            double num = Math.Max(_referenceBandOverlay._start(), _referenceBandOverlay.End());
            double num2 = Math.Min(_referenceBandOverlay._start(), _referenceBandOverlay.End());
            // With Y limits of 0 to 30, num 40 falls outside, so maxY stays unset, while num2 10
            // sets minY to 10.
            if (rboOption.axis != AxisType.X)
            {
                if (this.IsInRange(num, minY, maxY))
                {
                    result.maxY = new double?(num);
                }
                if (this.IsInRange(num2, minY, maxY))
                {
                    result.minY = new double?(num2);
                }
            }
            else
            {
                if (this.IsInRange(num, minX, maxX))
                {
                    result.maxX = new double?(num);
                }
                if (this.IsInRange(num2, minX, maxX))
                {
                    result.minX = new double?(num2);
                }
            }
            return result;
        }

        public ReferenceBandOverlayRange(IReferenceBandOverlay referenceBandOverlay)
        {
            _referenceBandOverlay = referenceBandOverlay;
        }

        /// <summary>
        /// Both limits are inclusive and a missing limit accepts any value, so with no limits
        /// given, both ends are always reported.
        /// </summary>
        private bool IsInRange(double value, double? min, double? max)
        {
            if (min.HasValue && value < min.Value)
            {
                return false;
            }
            if (max.HasValue && value > max.Value)
            {
                return false;
            }
            return true;
        }
    }
}
