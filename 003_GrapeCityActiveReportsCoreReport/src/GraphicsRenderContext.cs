using GrapeCity.ActiveReports.Drawing;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// What a report item is drawn with: the canvas, the text metrics, and whether its background and
    /// borders are drawn.
    /// </summary>
    internal class GraphicsRenderContext
    {
        public GraphicsRenderContext(IDrawingCanvas canvas, ITextMetricsProvider metricsProvider, bool doBackground, bool doBorders)
        {
            Canvas = canvas;
            MetricsProvider = metricsProvider;
            DoBackground = doBackground;
            DoBorders = doBorders;
        }

        public IDrawingCanvas Canvas { get; }

        public ITextMetricsProvider MetricsProvider { get; }

        public bool DoBackground { get; }

        public bool DoBorders { get; }
    }
}
