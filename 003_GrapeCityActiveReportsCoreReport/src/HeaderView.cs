/*
 * Contract for four steps of a view: measure against an available size, lay out into bounds with a
 * render state, render on a surface, and hit-test a point with a z-level and a predicate.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface HeaderView
    {
        PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> predicate);
        void _layout(IRenderSurface surface, IRectangle bounds, IRenderState state);
        IMeasureInfo _measure(IRenderSurface surface, ISize available);
        void _render(IRenderSurface surface, IRenderState state);
    }
}
