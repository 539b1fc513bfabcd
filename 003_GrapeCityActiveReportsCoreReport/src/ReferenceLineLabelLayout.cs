/*
 * Positions the text label of a straight reference line next to the line's drawn points. The label
 * option is read once in the constructor. layout reads the overlay's axis and whether the plot
 * swaps its axes, and measures the label. It then computes the label's bounding rectangle from the
 * requested position, the stroke width and the line's x and y point lists, and lays the label out.
 * It does nothing when either list is null or has fewer than three entries, and it reads only
 * entries 0 and 1.
 */
using dr = GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    ///<internalonly/>
    internal class ReferenceLineLabelLayout : ILabelLayouter
    {
        readonly OverlayLabelOption _textBox;
        readonly IReferenceLineView _view;
        public ReferenceLineLabelLayout(IReferenceLineView view)
        {
            _textBox = view._cartesianReferenceLineOverlayView()._referenceLineOverlayDefinition()._getReferenceLineOverlayOption().label;
            _view = view;
        }
        public void layout(IRenderSurface graphics, IRenderState viewport)
        {
            var view = _view;

            OverlayLabelOption label = _textBox;
            dr.AxisType axisType = view._cartesianReferenceLineOverlayView()._referenceLineOverlayDefinition()._getReferenceLineOverlayOption().axis;
            // Together with the axis type, axis swapping decides which branch below applies.
            var isSwapedAxes = view._getCartesianGroupView()._getCartesianPlotView()._isSwapedAxes();
            var labelView = view._labelView();
            var measureResult = labelView._measure(graphics, null).Size;
            IRectangle bound = new Rectangle(0, 0, measureResult.width, measureResult.height);
            bool isX = axisType == dr.AxisType.X;
            dr.OverlayLabelPosition position = label.position;
            var strokeWidth = view.getStrokeWidth().Value;
            var xs = view.GetXValues();
            var ys = view.GetYValues();
            // With a null list or fewer than three points, the label is neither placed nor laid
            // out.
            if (xs != null && ys != null && xs.Count >= 3 && ys.Count >= 3)
            {
                // True for an X-axis line on an unswapped plot or a Y-axis line on a swapped one.
                // This branch takes xs[0] and xs[1] as the line's horizontal extent and ys[1] as
                // its vertical position. The other branch takes ys[0] and ys[1] as a vertical
                // extent and xs[1] as the horizontal position.
                if (isX == (isSwapedAxes == false))
                {
                    // Min and max give the same result whichever end comes first; despite their
                    // names, yMin and yMax hold x coordinates here.
                    var yMin = MathHelper.min(new double?[] { xs[0], xs[1] });
                    var yMax = MathHelper.max(new double?[] { xs[0], xs[1] });
                    switch (position)
                    {
                        // Middle positions centre the label vertically on the line, and Left and
                        // Right put it just past the line's ends. MiddleCenter for ends 10 and 110
                        // and a 40-wide label gives Left = 60 - 20 = 40.
                        case dr.OverlayLabelPosition.MiddleLeft:
                            bound.Left = yMin - bound.width;
                            bound.Top = ys[1] - bound.height / 2;
                            break;
                        case dr.OverlayLabelPosition.MiddleRight:
                            bound.Left = yMax;
                            bound.Top = ys[1] - bound.height / 2;
                            break;
                        case dr.OverlayLabelPosition.MiddleCenter:
                            bound.Left = (yMin + yMax) / 2 - bound.width / 2;
                            bound.Top = ys[1] - bound.height / 2;
                            break;
                        // BottomCenter and TopCenter stay centred along the line and only clear
                        // half the stroke width above or below it.
                        case dr.OverlayLabelPosition.BottomCenter:
                            bound.Left = (yMin + yMax) / 2 - bound.width / 2;
                            bound.Top = ys[1] + strokeWidth / 2;
                            break;
                        // Corner positions clear half the stroke width both horizontally and
                        // vertically, so the label box does not touch the drawn stroke.
                        case dr.OverlayLabelPosition.TopLeft:
                            bound.Left = yMin - bound.width - strokeWidth / 2;
                            bound.Top = ys[1] - strokeWidth / 2 - bound.height;
                            break;
                        case dr.OverlayLabelPosition.BottomLeft:
                            bound.Left = yMin - bound.width - strokeWidth / 2;
                            bound.Top = ys[1] + strokeWidth / 2;
                            break;
                        case dr.OverlayLabelPosition.TopRight:
                            bound.Left = yMax + strokeWidth / 2;
                            bound.Top = ys[1] - strokeWidth / 2 - bound.height;
                            break;
                        case dr.OverlayLabelPosition.BottomRight:
                            bound.Left = yMax + strokeWidth / 2;
                            bound.Top = ys[1] + strokeWidth / 2;
                            break;
                        case dr.OverlayLabelPosition.TopCenter:
                            bound.Left = (yMin + yMax) / 2 - bound.width / 2;
                            bound.Top = ys[1] - strokeWidth / 2 - bound.height;
                            break;
                    }
                }
                else
                {
                    // Here the line's extent runs along Top, so the label is offset sideways by
                    // half the stroke width from xs[1]. Top and Bottom positions refer to the ends
                    // of that extent.
                    var xMin = MathHelper.min(new double?[] { ys[0], ys[1] });
                    var xMax = MathHelper.max(new double?[] { ys[0], ys[1] });
                    switch (position)
                    {
                        case dr.OverlayLabelPosition.MiddleLeft:
                            bound.Left = xs[1] - strokeWidth / 2 - bound.width;
                            bound.Top = (xMin + xMax) / 2 - bound.height / 2;
                            break;
                        case dr.OverlayLabelPosition.MiddleRight:
                            bound.Left = xs[1] + strokeWidth / 2;
                            bound.Top = (xMin + xMax) / 2 - bound.height / 2;
                            break;
                        // MiddleCenter centres the box on the line both ways, so the text sits
                        // over the stroke.
                        case dr.OverlayLabelPosition.MiddleCenter:
                            bound.Left = xs[1] - bound.width / 2;
                            bound.Top = (xMin + xMax) / 2 - bound.height / 2;
                            break;
                        // BottomCenter and the bottom corners end at xMax, and the top corners
                        // start at xMin, which keeps those labels inside the line's extent.
                        // TopCenter sits wholly above xMin.
                        case dr.OverlayLabelPosition.BottomCenter:
                            bound.Left = xs[1] - bound.width / 2;
                            bound.Top = xMax - bound.height;
                            break;
                        case dr.OverlayLabelPosition.TopLeft:
                            bound.Left = xs[1] - bound.width - strokeWidth / 2;
                            bound.Top = xMin;
                            break;
                        case dr.OverlayLabelPosition.BottomLeft:
                            bound.Left = xs[1] - bound.width - strokeWidth / 2;
                            bound.Top = xMax - bound.height;
                            break;
                        case dr.OverlayLabelPosition.TopRight:
                            bound.Left = xs[1] + strokeWidth / 2;
                            bound.Top = xMin;
                            break;
                        case dr.OverlayLabelPosition.BottomRight:
                            bound.Left = xs[1] + strokeWidth / 2;
                            bound.Top = xMax - bound.height;
                            break;
                        case dr.OverlayLabelPosition.TopCenter:
                            bound.Left = xs[1] - bound.width / 2;
                            bound.Top = xMin - bound.height;
                            break;
                    }
                }
                labelView._layout(graphics, bound, viewport);
            }
        }
    }
}
