using System.Drawing;
using System.Drawing.Drawing2D;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// The surface a chart is drawn on, in the page's units: paths filled and stroked, texts and images,
    /// a clip, and a stack of saved states (clip and smoothing).
    /// </summary>
    public interface IDrawingCanvas
    {
        SmoothingModeEx SmoothingMode { get; set; }

        void PushState();

        void PopState();

        void IntersectClip(RectangleF bounds);

        void FillPath(Color color, GraphicsPath path);

        void DrawPath(Color color, float width, float[] dashPattern, GraphicsPath path);

        void DrawString(string text, Font font, Color color, PointF location);

        void DrawImage(Image image, RectangleF bounds);
    }
}
