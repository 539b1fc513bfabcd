/*
 * Places the label of a circular reference line on its circle, which is centred on the plot's
 * centre point cx, cy. The label option is read once in the constructor. layout measures the
 * label, then LayoutLabel turns the requested position into a bounding rectangle and a text angle.
 * It sets the text location to the rectangle's centre and lays the label out there. Top positions
 * put the label outside the stroke and Bottom positions put it inside.
 */
using dr = GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    ///<internalonly/>
    internal class PointLabelLayout2 : ILabelLayouter
    {
        readonly OverlayLabelOption _textBox;
        readonly IReferenceCircleView _view;
        public PointLabelLayout2(IReferenceCircleView view)
        {
            _textBox = view._cartesianReferenceLineOverlayView()._referenceLineOverlayDefinition()._getReferenceLineOverlayOption().label;
            _view = view;
        }
        public void layout(IRenderSurface graphics, IRenderState viewport)
        {
            var view = _view;
            OverlayLabelOption label = _textBox;

            var labelView = view._labelView();
            var strokeWidth = view.getStrokeWidth().Value;
            LayoutLabel(graphics, labelView, label.position, strokeWidth, view._getRadius(), viewport);
        }

        private void LayoutLabel(IRenderSurface graphics, CartesianReferenceLineLabelView labelView, dr.OverlayLabelPosition position, double strokeWidth, double r, IRenderState viewport)
        {
            var measureResult = labelView._measure(graphics, null).Size;
            IRectangle bound = new Rectangle(0, 0, measureResult.width, measureResult.height);
            var plotView = _view._getCartesianGroupView()._getCartesianPlotView();
            var cx = plotView._cx();
            var cy = plotView._cy();
            // A circle has no middle band for the label, so the three Middle positions fall back
            // to TopCenter.
            if (position == dr.OverlayLabelPosition.MiddleLeft || position == dr.OverlayLabelPosition.MiddleRight || position == dr.OverlayLabelPosition.MiddleCenter)
            {
                position = dr.OverlayLabelPosition.TopCenter;
            }
            // Angle in radians. The value 0 keeps the text level, while the side positions turn it
            // a quarter turn: π/2 on the right and 3π/2 on the left.
            var fa = 0d;
            switch (position)
            {
                case dr.OverlayLabelPosition.TopCenter:
                    {
                        // The centred cases keep the text level and offset only Top: TopCenter
                        // ends half a stroke above the circle's top, and BottomCenter starts a
                        // full stroke below it.
                        bound.Left = cx - bound.width / 2;
                        bound.Top = cy - r - bound.height - strokeWidth / 2;
                    }
                    break;
                case dr.OverlayLabelPosition.BottomCenter:
                    {
                        bound.Left = cx - bound.width / 2;
                        bound.Top = cy - r + strokeWidth;
                    }
                    break;
                case dr.OverlayLabelPosition.TopLeft:
                    {
                        // The label is rotated about its centre, so its on-screen width becomes
                        // its height. The (width - height) / 2 term shifts the unrotated box so
                        // the rotated label sits height/2 beyond the outer stroke edge. For
                        // cx=100, r=50, stroke 2 and a 40×10 box: Left = 100-50-1-40+15 = 24,
                        // giving centre x = 44 = 100-50-1-5.
                        bound.Left = cx - r - strokeWidth / 2 - bound.width + (bound.width - bound.height) / 2;
                        bound.Top = cy - bound.height / 2;
                        fa = System.Math.PI * 3 / 2;
                    }
                    break;
                case dr.OverlayLabelPosition.BottomLeft:
                    {
                        // Uses the same compensation but starts from the inner stroke edge, so the
                        // rotated label's centre lands at cx - r + strokeWidth + height/2, inside
                        // the circle.
                        bound.Left = cx - r + strokeWidth - (bound.width - bound.height) / 2;
                        bound.Top = cy - bound.height / 2;
                        fa = System.Math.PI * 3 / 2;
                    }
                    break;
                case dr.OverlayLabelPosition.TopRight:
                    {
                        bound.Left = cx + r + strokeWidth / 2 - (bound.width - bound.height) / 2;
                        bound.Top = cy - bound.height / 2;
                        fa = System.Math.PI / 2;
                    }
                    break;
                case dr.OverlayLabelPosition.BottomRight:
                    {
                        // Mirror of BottomLeft: the centre works out to cx + r - strokeWidth -
                        // height/2, just inside the right edge.
                        bound.Left = cx + r - bound.width - strokeWidth + (bound.width - bound.height) / 2;
                        bound.Top = cy - bound.height / 2;
                        fa = System.Math.PI / 2;
                    }
                    break;
            }
            // The box centre becomes the text anchor, which is the point the offset arithmetic
            // above assumes the rotation is about.
            labelView._setTextLocation(bound.center);
            labelView._setTextAngle(fa);
            labelView._layout(graphics, bound, viewport);
        }
    }
}
