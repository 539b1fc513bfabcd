/*
 * Adds to IOverlayView2 a hit test that returns PlotElementInfo for a point, given an integer
 * tolerance and a filter predicate.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IChartElement : IOverlayView2
    {
        PlotElementInfo _hitTest(IPoint point, int tolerance, IPredicate<PlotElementInfo> filter);
    }
}
