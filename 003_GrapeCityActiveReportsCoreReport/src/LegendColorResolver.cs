/*
 * Picks the legend colour for a parallel-plot point by trying three sources in turn: the point's
 * own legend colour, then its series colour, then the palette's default colour.
 */
using System;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendColorResolver<T0> : LegendColorMapperBase<T0> where T0 : IParallelPointView
    {
        /// <summary>
        /// Any view that is not an IParallelPointView throws ChartTypeException, so only parallel
        /// point views reach ResolveLegendColor.
        /// </summary>
        protected override T0 CastToSeriesView(IChartPointView view)
        {
            if (!(view is IParallelPointView))
            {
                throw new ChartTypeException(ErrorCode.InvalidType, Array.Empty<object>());
            }
            return (T0)view;
        }
        protected override IColor ResolveLegendColor(T0 pointView)
        {
            // The chain stops at the first colour that is not null. The palette default is the
            // last fallback.
            IColor color = pointView._getLegendColor();
            if (color == null)
            {
                color = pointView._getParallelSeriesView().color;
            }
            if (color == null)
            {
                color = pointView._getPlotView()._getDefinition()._getPaletteColorProvider()._defaultColor();
            }
            return color;
        }
    }
}
