/*
 * Computes where a data label attaches to a bar on a chart whose axes are swapped. _filter accepts
 * only plots that are neither radial nor polygonal and that report swapped axes.
 * pointAttachmentInfo then takes the horizontal and vertical alignment fixed at construction and
 * derives an anchor point on the bar's rectangle. It pairs that point with a fixed set of axis
 * direction vectors.
 */
using GrapeCity.DataVisualization.Options;
using G = GrapeCity.ActiveReports.Core.M;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SwappedBarAttachmentAgent : PointAttachmentAgentBase
    {
        private readonly RotatedLayoutContext _plotPoint;
        private readonly SwapBarHAlign _swapBarHAlign;
        private readonly VAlign _vAlign;

        protected RotatedLayoutContext _getPlotPoint()
        {
            return _plotPoint;
        }

        public override bool _filter(IInterfaceQuery a)
        {
            var cartesianPlotView = _getPlotPoint()._getCartesianSeriesView()._getCartesianGroupView()
                ._getCartesianPlotView();
            var axisMode = cartesianPlotView._getCartesianPlotDefinition()._getAxisMode();
            // Radial and polygonal modes are rejected before the swap check, so such plots never
            // use this agent even with swapped axes.
            if (axisMode == AxisMode.Radial || axisMode == AxisMode.Polygonal)
            {
                return false;
            }

            return cartesianPlotView._isSwapedAxes();
        }

        public override PointAttachmentInfo pointAttachmentInfo(IInterfaceQuery a)
        {
            return _computeBarAlign(_getPlotPoint(), _swapBarHAlign, _vAlign);
        }

        public SwappedBarAttachmentAgent(RotatedLayoutContext a, SwapBarHAlign b, VAlign c)
        {
            _plotPoint = a;
            _swapBarHAlign = b;
            _vAlign = c;
        }

        protected PointAttachmentInfo _computeBarAlign(RotatedLayoutContext a, SwapBarHAlign swapBarHAlign, VAlign vAlign)
        {
            var valueBox = a._getRectangle();
            IPoint alignPos = new Point2D(0, 0);
            // A zero value stands for automatic alignment. It becomes Right when the bar's
            // positivity matches a non-reversed y axis, otherwise Left. A positive bar on a
            // reversed axis gives true == false, which is false, so Left is chosen.
            if (swapBarHAlign == 0)
            {
                swapBarHAlign = a._isPositive()
                                == (a._getCartesianSeriesView()._getCartesianGroupView()._yAxisView()._scaleModel
                                    ._getReversed()
                                    == false)
                    ? SwapBarHAlign.Right
                    : SwapBarHAlign.Left;
            }

            if (swapBarHAlign == SwapBarHAlign.Center)
            {
                alignPos.X = valueBox.center.X;
            }
            else if (swapBarHAlign == SwapBarHAlign.Left)
            {
                alignPos.X = valueBox.Left;
            }
            else
            {
                // Any value other than Center and Left, including Right, uses the right edge.
                alignPos.X = valueBox.right;
            }

            if (vAlign == VAlign.Center)
            {
                alignPos.Y = valueBox.center.Y;
            }
            else if (vAlign == VAlign.Bottom)
            {
                alignPos.Y = valueBox.bottom;
            }
            else
            {
                // Any value other than Center and Bottom, including Top, uses the top edge.
                alignPos.Y = valueBox.Top;
            }

            // The direction vectors are the same for every bar; only the anchor point changes.
            return new PointAttachmentInfo(alignPos, Vector2D2.horizon(), Vector2D2.vertical(), Vector2D2.horizon(), Vector2D2.vertical().reverse());
        }
    }
}
