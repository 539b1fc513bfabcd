/*
 * Places the label of a cartesian reference line beside the line. The constructor reads the label
 * option from the view's overlay definition. layout measures the label and orders the line's two
 * end points by their distance from the plot center. It then picks a placement text from the
 * quadrant of the farther point and from the label position, and replaces that text when the line
 * is shorter than the label. layoutLabel turns the text into the bound's Left and Top, and the
 * label view is laid out in that bound.
 */
using System;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ReferenceLineLabel : ILabelLayouter
    {
        /// <summary>
        /// Read once at construction; its position is read again on every layout call.
        /// </summary>
        private readonly OverlayLabelOption _label;

        private readonly IReferenceLineView _view;

        public ReferenceLineLabel(IReferenceLineView view)
        {
            _label = view._cartesianReferenceLineOverlayView()._referenceLineOverlayDefinition()
                ._getReferenceLineOverlayOption().label;
            _view = view;
        }

        public void layout(IRenderSurface rendererService, IRenderState layoutInfo)
        {
            var cartesianGroupView = _view._getCartesianGroupView();
            var labelView = _view._labelView();
            // The bound starts at the origin with the measured size; layoutLabel later sets only
            // its Left and Top.
            var labelSize = labelView._measure(rendererService, null).Size;
            IRectangle labelBound = new Rectangle(0, 0, labelSize.width, labelSize.height);
            OverlayLabelPosition labelPosition = _label.position;
            var xs = _view.GetXValues();
            var ys = _view.GetYValues();
            // Only indices 0 and 1 are used, so at least two x and two y values are required;
            // otherwise the label view is not laid out at all.
            if (xs != null && ys != null && xs.Count >= 2 && ys.Count >= 2)
            {
                var horizontalAxisView = cartesianGroupView._horizontalAxisView();
                var cx = cartesianGroupView.CenterX();
                var cy = cartesianGroupView.CenterY();
                // The horizontal scale maximum as a number, used below to turn pixel distances
                // into fractions.
                var maxX = horizontalAxisView._scaleModel._value(horizontalAxisView._scaleModel._maximum);
                double scaleMaximum = maxX.Value;
                IPoint intersect1, intersect2;
                // intersect2 is the end point that lies farther from the center
                if (Math.Pow(Math.Abs(ys[0] - cy), 2) + Math.Pow(Math.Abs(xs[0] - cx), 2) >
                    Math.Pow(Math.Abs(ys[1] - cy), 2) + Math.Pow(Math.Abs(xs[1] - cx), 2))
                {
                    intersect1 = new Point2D(xs[1], ys[1]);
                    intersect2 = new Point2D(xs[0], ys[0]);
                }
                else
                {
                    intersect1 = new Point2D(xs[0], ys[0]);
                    intersect2 = new Point2D(xs[1], ys[1]);
                }

                // The far point's horizontal and vertical offsets from the center, as fractions of
                // scaleMaximum. Example: an offset of 50 with scaleMaximum 200 gives 0.25.
                var maxDeltaLargeWidth = Math.Abs((intersect2.X - cx) / scaleMaximum);
                var maxDeltaLargeHeight = Math.Abs((intersect2.Y - cy) / scaleMaximum);
                var labelText = "";
                // A position equal to any of these three values from ChartDataLoader is handled as
                // position 1.
                if ((int)labelPosition == ChartDataLoader.GetIntValue(20) ||
                    (int)labelPosition == ChartDataLoader.GetIntValue(19) ||
                    (int)labelPosition == ChartDataLoader.GetIntValue(26))
                {
                    labelPosition = (OverlayLabelPosition)1;
                }

                // Numeric positions 0, 1 and 2 count as top placements; this chooses between the
                // two texts of each quadrant pair.
                var isTopPosition = (int)labelPosition == 0 || (int)labelPosition == 1 || (int)labelPosition == 2;
                // Quadrants 1 and 3 share one text pair and 2 and 4 share the other; quadrant 0
                // (far point on a center line) leaves the text empty, so layoutLabel later leaves
                // the bound at the origin.
                switch (GetCoordinate(cx, cy, intersect2))
                {
                    case 1:
                    case 3:
                        labelText = isTopPosition ? TextResources.DecodeText("", 58647) : TextResources.DecodeText("", 59026);
                        break;
                    case 2:
                    case 4:
                        labelText = isTopPosition ? TextResources.DecodeText("", 57786) : TextResources.DecodeText("", 61956);
                        break;
                }

                // scaleMaximum times a delta gives back the absolute offset. This asks whether the
                // far point is closer to the center than the label's width (scaled by a
                // ChartDataLoader factor) or height, and if so it replaces the quadrant text.
                if (scaleMaximum * maxDeltaLargeWidth < labelSize.width * ChartDataLoader.GetDoubleValue(29) ||
                    scaleMaximum * maxDeltaLargeHeight < labelSize.height)
                {
                    if (((int)labelPosition == 2 || (int)labelPosition == 4) && scaleMaximum * maxDeltaLargeWidth < labelSize.width)
                    {
                        labelText = TextResources.DecodeText("", 61407);
                    }
                    else if (isTopPosition)
                    {
                        labelText = TextResources.DecodeText("", 57833);
                    }
                    else
                    {
                        labelText = TextResources.DecodeText("", 62742);
                    }
                }

                // Center positions anchor at the segment midpoint, Left positions at the nearer
                // point and Right positions at the farther point; any other position keeps the
                // bound at the origin.
                switch (labelPosition)
                {
                        case OverlayLabelPosition.TopCenter:
                        case OverlayLabelPosition.BottomCenter:
                            layoutLabel((intersect1.X + intersect2.X) / 2,
                                (intersect1.Y + intersect2.Y) / 2, labelText, labelBound, maxDeltaLargeWidth, maxDeltaLargeHeight);
                            break;
                        case OverlayLabelPosition.TopLeft:
                        case OverlayLabelPosition.BottomLeft:
                            layoutLabel(intersect1.X, intersect1.Y, labelText, labelBound, maxDeltaLargeWidth, maxDeltaLargeHeight);
                            break;
                        case OverlayLabelPosition.TopRight:
                        case OverlayLabelPosition.BottomRight:
                            layoutLabel(intersect2.X, intersect2.Y, labelText, labelBound, maxDeltaLargeWidth, maxDeltaLargeHeight);
                            break;
 
                        default:
                            break;
                    }

                labelView._layout(rendererService, labelBound, layoutInfo);
            }
        }

        /// <summary>
        /// Quadrant of the far point around the center, with smaller y treated as upward. Example:
        /// center (100,100) and point (150,50) give 1. A zero difference on either axis gives 0.
        /// </summary>
        private int GetCoordinate(double cx, double cy, IPoint intersect2)
        {
            // 2 1
            // 3 4
            if (intersect2.Y - cy < 0 && intersect2.X - cx > 0)
                return 1;
            if (intersect2.Y - cy < 0 && intersect2.X - cx < 0)
                return 2;
            if (intersect2.Y - cy > 0 && intersect2.X - cx < 0)
                return 3;
            if (intersect2.Y - cy > 0 && intersect2.X - cx > 0)
                return 4;
            return 0;
        }

        /// <summary>
        /// Offsets the bound from the anchor by half the stroke width. In the four diagonal cases
        /// the offset is scaled by the deltas, with the height delta moving Left and the width
        /// delta moving Top. The centered cases use the full half-width only vertically, and the
        /// last case centers the bound on the point. Text that matches no case leaves the bound
        /// unchanged.
        /// </summary>
        private void layoutLabel(double x, double y, string labelText, IRectangle bound, double widthDelta, double heightDelta)
        {
            var strokeWidth = _view.getStrokeWidth();
            // Example: a stroke width of 4 gives length 2, so with a width delta of 0.25 the
            // diagonal cases move Top by 0.5.
            double length = strokeWidth.Value / 2;
            if (labelText == TextResources.DecodeText("", 58166))
            {
                bound.Left = x - bound.width - heightDelta * length;
                bound.Top = y - bound.height - widthDelta * length;
                return;
            }
            if (labelText == TextResources.DecodeText("", 58846))
            {
                bound.Left = x + heightDelta * length;
                bound.Top = y + widthDelta * length;
                return;
            }
            if (labelText == TextResources.DecodeText("", 57992))
            {
                bound.Left = x + heightDelta * length;
                bound.Top = y - bound.height - widthDelta * length;
                return;
            }
            if (labelText == TextResources.DecodeText("", 60199))
            {
                bound.Left = x - bound.width - heightDelta * length;
                bound.Top = y + widthDelta * length;
                return;
            }
            if (labelText == TextResources.DecodeText("", 59197))
            {
                bound.Left = x - bound.width / 2;
                bound.Top = y - bound.height - length;
                return;
            }
            if (labelText == TextResources.DecodeText("", 60924))
            {
                bound.Left = x - bound.width / 2;
                bound.Top = y + length;
                return;
            }
            if (labelText == TextResources.DecodeText("", 58098))
            {
                bound.Left = x - bound.width / 2;
                bound.Top = y - bound.height / 2;
            }

        }
    }
}
