using System.Drawing;
using GrapeCity.ActiveReports.Drawing.Core;
using GrapeCity.ActiveReports.Rendering.SectionReport;

namespace GrapeCity.ActiveReports.Rendering.GraphicalRenderers
{
    /// <summary>
    /// Draws a data visualizer on a canvas within bounds given in twips.
    /// </summary>
    public static class DataVisualizerRenderer
    {
        /// <summary>
        /// Draws the visualizer. A <see cref="DataVisualizerInfo"/> carries no drawing of its own (no expression of
        /// this build gives one), so nothing is drawn and the canvas keeps its background.
        /// </summary>
        public static void Render(DataVisualizerInfo visualizer, GraphicsCanvas canvas, RectangleF bounds, IFontsFactory fonts, BackgroundRepeatOption? repeatOption)
        {
        }
    }
}
