using System;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SeriesStyleApplier2<T0> : StyleApplierBase<T0> where T0 : IParallelPointView
    {
        protected override T0 CastToSeriesView(IChartPointView view)
        {
            if (!(view is IParallelPointView))
            {
                throw new ChartTypeException(ErrorCode.InvalidType, Array.Empty<object>());
            }
            return (T0)view;
        }
    }
}
