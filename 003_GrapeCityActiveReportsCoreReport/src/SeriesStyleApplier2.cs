/*
 * Applies styles to parallel-plot point views through the shared style applier. It only adds a
 * type check that rejects any other kind of view.
 */
using System;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SeriesStyleApplier2<T0> : StyleApplierBase<T0> where T0 : IParallelPointView
    {
        public SeriesStyleApplier2(bool isSymbolStyle = false, IPointColorBuilder colorBuilder = null) : base(isSymbolStyle, colorBuilder)
        {
        }

        /// <summary>
        /// A view that is not an IParallelPointView throws ChartTypeException instead of being
        /// cast.
        /// </summary>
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
