using System;
using System.Drawing;

namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components.Barcode
{
    /// <summary>
    /// Where a barcode is drawn: bars as rectangles and polygons, dots as ellipses, and its text.
    /// </summary>
    public interface IDrawingDevice : IDisposable
    {
        SizeF MeasureString(string text);

        void FillRectangle(RectangleF bounds);

        void FillPolygon(PointF[] points);

        void DrawEllipse(PointF center, float rx, float ry, float width);

        void DrawString(string text, RectangleF bounds);
    }
}
