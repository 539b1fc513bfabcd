/*
 * Declares an axis tick label: its tick value, visibility and text view, and the calls that
 * measure it against a constraint, lay it out in a rectangle with a measure result, and set its
 * angle, location, rotated rectangle and automatic overflow.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface TickLabelView : IAxisLabelView, ITickValue
    {
        /// <summary>
        /// Hides an inherited Tick with a read-only double; the lower-case tick is a separate
        /// member.
        /// </summary>
        new double Tick { get; }
        double tick { get; }
        RotatedShape _getRotatedRectangle();
        void _layout(IRenderSurface dc, IRectangle rectangle, IRenderState measureResult);
        IMeasureInfo _measure(IRenderSurface dc, ISize constraintSize);
        void _setAutoOverflow(TextOverflow? autoOverflow);
        void _setRotatedRectangle(RotatedShape rectangle);
        void _setTextAngle(double? angle);
        void _setTextLocation(IPoint location);
        TextOverflow _textOverflow();
        ITextView _textView();
        bool _visible { get; set; }
    }
}
