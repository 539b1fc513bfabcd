/*
 * Attachment agent that anchors a data label to the end of a horizontal bar. _filter accepts every
 * target only when the point's plot has swapped axes. pointAttachmentInfo ignores the target and
 * uses the held point view. It sets Y to the bar rectangle's vertical center and X to the right
 * edge, or the left edge when the y scale is reversed. It adds horizontal and vertical vectors and
 * the group's axis directions.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

internal class SwappedAxesPointFilter<T> : PointAttachmentAgentBase where T : ICartesianPointView, IRectangleView
{
	private readonly T pointView;

	public SwappedAxesPointFilter(T view)
	{
		pointView = view;
	}

	public override bool _filter(IInterfaceQuery target)
	{
		var view = pointView;
		return view._getCartesianSeriesView()._getCartesianGroupView()._getCartesianPlotView()._isSwapedAxes();
	}

	public override PointAttachmentInfo pointAttachmentInfo(IInterfaceQuery target)
	{
		return BuildPointAttachment(pointView);
	}

	protected PointAttachmentInfo BuildPointAttachment(T view)
	{
		var point = new Point2D(0D, 0D);
		point.Y = view._getRectangle().center.Y;
		if (view._getCartesianSeriesView()._getCartesianGroupView()._yAxisView()._scaleModel._getReversed())
		{
			point.X = view._getRectangle().Left;
		}
		else
		{
			point.X = view._getRectangle().right;
		}

		var directions = ChartGeometryHelpers._getXYDirection(view._getCartesianSeriesView()._getCartesianGroupView(), null);
		return new PointAttachmentInfo(point, Vector2D2.horizon(), Vector2D2.vertical(), directions.xDir, directions.yDir);
	}
}
}
