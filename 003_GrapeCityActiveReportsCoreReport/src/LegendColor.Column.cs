/*
 * Resolves a legend colour for cartesian points from the most specific source available. The
 * point's own legend colour comes first, then its series colour, then the plot palette's default
 * colour.
 */
#nullable enable
using System;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendColorMapper<TItemModel> : LegendColorMapperBase<TItemModel> where TItemModel : ICartesianPointView
    {
        /// <summary>
        /// Accepts only cartesian point views; any other view raises a `ChartTypeException`.
        /// </summary>
        protected override TItemModel CastToSeriesView(IChartPointView definition)
        {
            if (definition is ICartesianPointView)
                return (TItemModel)(object)definition;
            throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(6), Array.Empty<object>());
        }

        protected override IColor ResolveLegendColor(TItemModel itemModel)
        {
            var fillStyle = itemModel._getLegendColor();
            if (fillStyle == null)
            {
                fillStyle = itemModel._getCartesianSeriesView().color;
            }

            // Reached only when neither the point nor its series defines a colour, so the palette
            // default is the final fallback.
            if (fillStyle == null)
            {
                fillStyle = itemModel._getPlotView()._getDefinition()._getPaletteColorProvider()._defaultColor();
            }

            return fillStyle;
        }
    }
}
