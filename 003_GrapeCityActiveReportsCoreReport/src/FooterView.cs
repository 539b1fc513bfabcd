/*
 * A footer view's contract: measure within an area, lay out in bounds, render with a render state,
 * and hit-test a point at a z level with an optional filter.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface FooterView
    {
        PlotElementInfo? _hitTest(IPoint hitTestPoint, int zLevel, IPredicate<PlotElementInfo>? filter);
        void _layout(IRenderSurface surface, IRectangle bounds, IRenderState state);
        IMeasureInfo _measure(IRenderSurface dvgRender, ISize area);
        void _render(IRenderSurface surface, IRenderState state);
    }
}
