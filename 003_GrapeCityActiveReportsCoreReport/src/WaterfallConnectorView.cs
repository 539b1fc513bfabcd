/*
 * Draws the connector line between two neighbouring waterfall points. It uses the points'
 * rectangles, the axis reversal and whether the axes are swapped. The line joins one edge of the
 * start bar to the facing edge of the end bar. Along the value axis it stays level unless the end
 * point's type is "Absolute".
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class WaterfallConnectorView : WaterfallConnectLineItemView
  {
    public WaterfallConnectorView(IWaterfallOverlay overlay, GroupView groupView) : base(overlay, groupView)
    {
    }

    /// <summary>
    /// A bar whose step direction does not fit the axis direction (HasMixedDirection) uses its top
    /// edge instead of its bottom.
    /// </summary>
    private double GetVerticalEdge(IBaseLinePointView pointView, bool reversed) => !HasMixedDirection(reversed, IsIncreasingStep(pointView)) ? pointView._getRectangle().bottom : pointView._getRectangle().Top;

    /// <summary>
    /// The horizontal counterpart: left edge normally, right edge when the directions are mixed.
    /// </summary>
    private double GetHorizontalEdge(IBaseLinePointView pointView, bool reversed) => !HasMixedDirection(reversed, IsIncreasingStep(pointView)) ? pointView._getRectangle().Left : pointView._getRectangle().right;

    protected override void DrawConnectLine(IRenderSurface surface, IChartPointView startPoint, IChartPointView endPoint)
    {
      double x1 = double.NaN;
      double y1 = double.NaN;
      double x2 = double.NaN;
      double y2 = double.NaN;
      IBaseLinePointView startView = startPoint as IBaseLinePointView;
      if (startView != null)
      {
        IBaseLinePointView endView = endPoint as IBaseLinePointView;
        if (endView != null)
        {
          IWaterfallTypeHolder typeHolder = endPoint as IWaterfallTypeHolder;
          if (typeHolder != null)
          {
            // The reversal flags decide which rectangle edges face each other.
            ICartesianGroupView groupView = ChartHost._getCartesianGroupView();
            bool horizontalReversed = groupView._horizontalAxisView()._scaleModel._getReversed();
            bool verticalReversed = groupView._verticalAxisView()._scaleModel._getReversed();
            if (_isSwapedAxes())
            {
              x1 = GetHorizontalEdge(startView, horizontalReversed);
              // A non-absolute end repeats the start's coordinate, so the connector is
              // perpendicular to the bars at the start bar's level.
              x2 = typeHolder.waterfallType == "Absolute" ? GetHorizontalEdge(endView, horizontalReversed) : x1;
              y1 = !verticalReversed ? startView._getRectangle().bottom : startView._getRectangle().Top;
              y2 = !verticalReversed ? endView._getRectangle().Top : endView._getRectangle().bottom;
            }
            else
            {
              y1 = GetVerticalEdge(startView, verticalReversed);
              y2 = typeHolder.waterfallType == "Absolute" ? GetVerticalEdge(endView, verticalReversed) : y1;
              // Unless the axis is reversed, the line runs from the start bar's right edge to the
              // end bar's left edge.
              x1 = !horizontalReversed ? startView._getRectangle().right : startView._getRectangle().Left;
              x2 = !horizontalReversed ? endView._getRectangle().Left : endView._getRectangle().right;
            }
          }
        }
      }
      // If either point is not a line point view, or the end carries no waterfall type, the
      // coordinates stay NaN and nothing is drawn.
      if (!new List<double>
      {
        x1,
        y1,
        x2,
        y2
      }.AnyMatch(value => DoubleHelper.isNaN(value)))
        surface.drawLine(x1, y1, x2, y2, null, null);
    }
  }
}
