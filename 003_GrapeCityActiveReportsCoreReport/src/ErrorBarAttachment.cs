/*
 * Supplies the anchor point where an error-bar overlay attaches to a cartesian data point,
 * together with the group's x and y directions. A symbol point anchors at the centre of its
 * rectangle. Any other point view anchors at the middle of one edge of its bar rectangle, chosen
 * from axis swapping, plot reversal and the bar's sign. Once attached, the overlay view is pushed
 * onto the point's overlay list.
 */
using System;
using System.ComponentModel;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class ErrorBarAttachment : PointAttachmentAgentBase
   {
    readonly ICartesianPointView pointView;

    protected readonly IErrorBarAxisPointView ChartView;

    public ErrorBarAttachment(ICartesianPointView pointView, IErrorBarAxisPointView chartView)
     {
      this.pointView = pointView;
      this.ChartView = chartView;
     }

    public override Boolean _filter(IInterfaceQuery query)
     {
      // Only plots whose axis mode is Value or Category pass; any other mode is filtered out.
      AxisMode axisMode = this.pointView._getCartesianSeriesView()._getCartesianGroupView()._getCartesianPlotView()._getCartesianPlotDefinition()._getAxisMode();
      if (axisMode != AxisMode.Value)
        return axisMode == AxisMode.Category;
      return true;
     }

    public override PointAttachmentInfo pointAttachmentInfo(IInterfaceQuery query)
     {
      AxisDirections directions = ChartGeometryHelpers._getXYDirection(ChartView._getCartesianGroupView());
      var point = this.GetAttachmentPoint();
      // When there is no anchor point, no attachment info is produced.
      if (point == null)
        return null;
      return new PointAttachmentInfo(
        point,
        directions.xDir,
        directions.yDir,
        directions.xDir,
        directions.yDir
      );
     }

    protected virtual IPoint GetAttachmentPoint()
     {
      IPoint coordinate;
      if (this.pointView is ISymbolPointView)
       {
        coordinate = this.GetSymbolAttachmentPoint(this.pointView as ISymbolPointView);
       }
      else
       {
        coordinate = this.GetBarAttachmentPoint(this.pointView);
       }
      return coordinate;
     }

    IPoint GetSymbolAttachmentPoint(ISymbolPointView symbolView)
     {
      return symbolView._getRectangle().center;
     }

    IPoint GetBarAttachmentPoint(ICartesianPointView barView)
     {
      IRectangle rect = barView._getRectangle();
      var cartesianPlotView = ChartView._errorBarOverlayView()._getCartesianPlotView();
      if (cartesianPlotView._isSwapedAxes() is false)
       {
        // Because is binds tighter than ==, this tests reversed == !positive: an unreversed
        // positive bar gives false == false and anchors at the middle of the right edge, and
        // otherwise the left edge is used.
        if ((cartesianPlotView._reversed() == barView._isPositive() is false))
          return new Point2D(rect.right, rect.Top + rect.height / 2);
        return new Point2D(rect.Left, rect.Top + rect.height / 2);
       }
      // With swapped axes the same test picks the centre of the top edge, and otherwise the centre
      // of the bottom edge.
      if ((cartesianPlotView._reversed() == barView._isPositive() is false))
        return new Point2D(rect.Left + rect.width / 2, rect.Top);
      return new Point2D(rect.Left + rect.width / 2, rect.bottom);
     }

    public override void _onAttached(IOverlayView2 view)
     {
      this.pointView._overlayItemViews().Push(view);
     }
   }
}
