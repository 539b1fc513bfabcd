/*
 * Chooses the colour shown for a number-text point in the legend, trying the point's own legend
 * colour, then its series colour, then the default chart style colour. Points that are not
 * INumberTextPointView are rejected with a ChartTypeException.
 */
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using GrapeCity.Enterprise.Data.Evaluator;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendColorProvider2<T0>: LegendColorMapper<T0>
    where T0: INumberTextPointView
    {
        protected override T0 CastToSeriesView(IChartPointView a)
        {
            if ((a as INumberTextPointView) != null) return (T0)a;
            // The error code passed to the exception comes from the loader.
            throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(6));
        }

        protected override IColor ResolveLegendColor(T0 a)
        {
            IColor b = a._getLegendColor();
            // Each fallback applies only when the previous source returned null.
            if (b == null) b = a._getCartesianSeriesView().color;
            if (b == null) b = ChartColor._defaultStyleColor();
            return b;
        }
    }

}
