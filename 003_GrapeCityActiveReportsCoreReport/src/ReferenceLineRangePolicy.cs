/*
 * Computes the value range that a reference line overlay adds to its plot's axis. getOverlayRange
 * walks the overlay's item views and drops values outside the given bounds for the overlay's axis.
 * It stores the min and max of the remaining values in either the X or the Y fields of a new
 * PlotBounds and leaves the other axis unset.
 */
using dr = GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    ///<internalonly/>
    internal class ReferenceLineRangePolicy : IRangeCalculator
    {
        private readonly IReferenceLineOverlay _overlayView;
        public ReferenceLineRangePolicy(IReferenceLineOverlay view) 
        {
            _overlayView = view;
        }
        public IOverlayRange getOverlayRange(double? minX = default(double?), double? maxX = default(double?), double? minY = default(double?), double? maxY = default(double?))
        {
            double? max = default(double?);
            double? min = default(double?);
            var range = new PlotBounds();
            var items = _overlayView._itemViews();
            // The overlay's axis picks which pair of bounds filters the values and which pair of
            // PlotBounds fields receives the result.
            var isX = _overlayView._referenceLineOverlayDefinition()._getReferenceLineOverlayOption().axis == dr.AxisType.X;
            // foreach casts each item to IReferenceLineView, so an item that does not implement it
            // throws InvalidCastException.
            foreach (IReferenceLineView itemViews in items)
            {
                var value = itemViews._value();
                if (isX)
                {
                    // A null value skips the bound check and goes on to the accumulation below.
                    if (value != null)
                    {
                        if (!IsInRange(value.Value, minX, maxX))
                        {
                            continue;
                        }
                    }
                }
                if (!isX)
                {
                    if (value != null)
                    {
                        if (!IsInRange(value.Value, minY, maxY))
                        {
                            continue;
                        }
                    }
                };
                // The first kept value sets both max and min.
                if (max == null)
                {
                    max = min = value;
                }
                else
                {
                        max = MathHelper.max(new double?[] { max, value });
                        min = MathHelper.min(new double?[] { min, value });
                }
            };
            if (isX)
            {
                range.maxX = max;
                range.minX = min;
            }
            else
            {
                range.maxY = max;
                range.minY = min;
            };
            return range;
        }

        private bool IsInRange(double value, double? min, double? max)
        {
            // In C# a comparison with a null bound is false, so a null min or max leaves that side
            // open. Value 5 with min null and max 10 counts as in range.
            return !(value < min || value > max);
        }
    }
}
