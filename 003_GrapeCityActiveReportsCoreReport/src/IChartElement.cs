using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IChartElement
    {
        PlotElementInfo _hitTest(IPoint point, int tolerance, IPredicate<PlotElementInfo> filter);
        void _initializeStyle();
        void _layout(IRenderSurface surface, IRenderState state);
        void _render(IRenderSurface a, IRenderState b);
        void _runConditionalFormatRules();
        IOverlayItem _toOverlayItemModel();
    }
}
