/*
 * Specialises the base style applier for cartesian point views. The symbol-style flag and the
 * optional colour builder are forwarded unchanged to the base constructor.
 */
#nullable enable
using System;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class StyleApplier2<TItemModel> : StyleApplierBase<TItemModel> where TItemModel : ICartesianPointView
    {
        public StyleApplier2(bool isSymbolStyle = false, IPointColorBuilder colorBuilder = null) : base(isSymbolStyle, colorBuilder)
        {
        }

        /// <summary>
        /// Non-cartesian views are rejected with a `ChartTypeException` instead of being cast.
        /// </summary>
        protected override TItemModel CastToSeriesView(IChartPointView definition)
        {
            if (definition is ICartesianPointView)
                return (TItemModel)(object)definition;
            throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(6), Array.Empty<object>());
        }
    }
}
