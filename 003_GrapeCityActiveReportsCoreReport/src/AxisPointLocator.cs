/*
 * Computes where a parallel-plot point sits by finding the axis for the point's category and
 * mapping the point's value through that axis's scale. The result is null when any step finds
 * nothing: the plot view has no axis lookup, no axis matches the category, the axis line has no
 * rectangle, or the scale gives no value. It also builds a data label view for the point when the
 * point has label text.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AxisPointLocator<T0, T1> : SymbolPoint<T0, T1> where T0 : IParallelSeriesView where T1 : IParallelPointDataModel
    {
        public AxisPointLocator(T0 seriesView, ICategoryValue categoryValue, T1 pointModel, IPointStyleBuilder styleBuilder) : base(seriesView, categoryValue, pointModel, styleBuilder)
        {
        }
        /// <summary>
        /// The scaled value lies along the axis, and the other coordinate is the centre of the axis
        /// line. For example, a vertical axis line with Left 100 and width 20 gives centerX 110,
        /// and the scaled value becomes Y.
        /// </summary>
        protected override IPoint CreateLocation()
        {
            IParallelPlotView plotView = _getParallelSeriesView()._getParallelPlotView();
            if (!(plotView is IParallelAxisLookupView))
            {
                return null;
            }
            ICategoryAxisLineView axisView = ((IParallelAxisLookupView)plotView)._getAxisView(_getCategoryValue());
            if (axisView == null)
            {
                return null;
            }
            IRectangle lineRectangle = axisView._getAxisLineRectangle();
            if (lineRectangle == null)
            {
                return null;
            }
            // The value is passed to the scale as a nullable, so it can come back without a value;
            // that case returns null below.
            System.Nullable<double> value = _getValue()._value();
            double centerY;
            // When the axes are swapped, the axis runs horizontally. The scaled value becomes X,
            // and Y is the vertical centre of the line rectangle.
            if (IsSwapAxes())
            {
                System.Nullable<double> scaledX = axisView._scaleModel._value(value);
                if (!scaledX.HasValue)
                {
                    return null;
                }
                centerY = lineRectangle.Top + lineRectangle.height / 2;
                return new Point2D((double)scaledX.Value, centerY);
            }
            double centerX = lineRectangle.Left + lineRectangle.width / 2;
            System.Nullable<double> scaledY = axisView._scaleModel._value(value);
            if (!scaledY.HasValue)
            {
                return null;
            }
            return new Point2D(centerX, (double)scaledY.Value);
        }
        public override ILabelView _createDataLabelView(DataLabelOptions2 options)
        {
            // A point with no label text gets no label view, so callers must handle null here.
            ITextHolder dataLabel = _dataLabel();
            if (dataLabel == null)
            {
                return null;
            }
            return new ParallelSeriesView(this, dataLabel, options);
        }
    }
}
