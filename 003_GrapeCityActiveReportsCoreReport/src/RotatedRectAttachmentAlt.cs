/*
 * Turns a cartesian point into a rotated rectangle. It uses the X/Y directions of the point's
 * group view and the point's bounding box, fills in empty box sides with a loaded value, and adds
 * the point's automatic directions. The steps match RotatedRectAttachment; only the constructor's
 * input differs.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class RotatedRectAttachmentAlt : OverlayRectAgent
  {
    public override RectAttachmentInfo rectAttachmentInfo(IInterfaceQuery query)
    {
      return CreateAttachmentInfo(view);
    }

    private RectAttachmentInfo CreateAttachmentInfo(ICartesianPointView pointView)
    {
      Vector2D2 xDirection = default, yDirection = default;
      IRectangle bounds = default;
      var directions = ChartGeometryHelpers._getXYDirection(pointView._getCartesianSeriesView()._getCartesianGroupView(), null);
      bounds = pointView._getBoundingRectangle();
      xDirection = directions.xDir;
      yDirection = directions.yDir;
      // Without a bounding rectangle there is nothing to rotate, so the caller receives null.
      if (bounds == null)
      {
        return null;
      }

      // Sides of zero or less are overwritten on the rectangle object before it is rotated.
      if (bounds.width <= 0)
      {
        bounds.width = ChartDataLoader.GetDoubleValue(97);
      }

      if (bounds.height <= 0)
      {
        bounds.height = ChartDataLoader.GetDoubleValue(97);
      }

      var info = ChartGeometryHelpers._getRotateRectangleFromRectAndDir(xDirection, yDirection, bounds);
      directions = ChartGeometryHelpers._PointAutoDirectionBuilder(pointView);
      info.AutoXDir = directions.xDir;
      info.AutoYDir = directions.yDir;
      return info;
    }

    /// <summary>
    /// This agent is created from a funnel series view, which is handed unchanged to the base
    /// constructor.
    /// </summary>
    public RotatedRectAttachmentAlt(FunnelSeriesView seriesView) : base(seriesView)
    {
    }
  }
}
