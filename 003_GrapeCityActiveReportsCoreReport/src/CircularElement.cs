/*
 * Narrows the element base to sector shapes by requiring a SectorShape in the constructor. It adds
 * no behavior, so its trackers stay empty unless a subclass such as ArcElement or RadialElement
 * overrides BuildTracker.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.I;
using GrapeCity.DataVisualization.Chart.CoreLayout;
using GrapeCity.DataVisualization.Basic;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class CircularElement : ChartElement5
    {
        /**
         * @constructor
         * @param value
         * @param parent
         * @param pointViews
         * @param shape
         * @param baseValue
         */
        public CircularElement(AggregateValue value, IAxisView parent, List<IChartPointView> pointViews, SectorShape shape, double baseValue) : base(value, parent, pointViews, shape, baseValue)
        {
        }
    }
}
