/*
 * Holds what a block's Draw reads: the target device, canvas, text metrics and renderers. For
 * example, TextBlock takes its drawing surface from Canvas.Canvas. All four are set once in the
 * constructor and stay read-only.
 */
using GrapeCity.ActiveReports.Document.Section.Adapter;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Rendering;

namespace GrapeCity.ActiveReports.FormattedText.Layout.Boxes
{
    /// <summary>
    /// What formatted content is drawn with: the target device, the canvas, the text metrics and the renderers.
    /// </summary>
    public sealed class GraphicsRenderContext
    {
        public GraphicsRenderContext(TargetDevice targetDevice, RdfCanvas canvas, ITextMetricsProvider metricsProvider, RenderersFactory renderers,
            object imageLocator, object fontResolver, bool drawBackground, bool drawBorders, bool clip)
        {
            TargetDevice = targetDevice;
            Canvas = canvas;
            MetricsProvider = metricsProvider;
            Renderers = renderers;
        }

        public TargetDevice TargetDevice { get; }

        public RdfCanvas Canvas { get; }

        public ITextMetricsProvider MetricsProvider { get; }

        public RenderersFactory Renderers { get; }
    }
}
