/*
 * Builds the attachment info that anchors a donut bar's data label at one edge of its segment.
 * _filter accepts a view only when the plot's axis mode is one of two loaded values and its axes
 * are not swapped. pointAttachmentInfo then turns the host point view, placement and position into
 * a DonutAttachmentInfo2. Its anchor lies at the chosen edge angle, halfway between the inner and
 * outer radius.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	class DonutAnnotationAttachment : PointAttachmentAgentBase
	{
		private readonly IDonutBarPointView _host;
		private readonly Placement _placement;
		private readonly AnnotationPosition _position;

		protected IDonutBarPointView GetAnnotationHost() { return _host; }

		public override bool _filter(IInterfaceQuery view)
		{
			var plotView = GetAnnotationHost()._getCartesianSeriesView()._getCartesianGroupView()._getCartesianPlotView();
			var axisMode = plotView._getDefinition()._plotConfigOption.axisMode;
			if (axisMode != (AxisMode)ChartDataLoader.GetIntValue(1) && axisMode != (AxisMode)ChartDataLoader.GetIntValue(3))
				return false;
			return plotView._isSwapedAxes() == false;
		}

		public override PointAttachmentInfo pointAttachmentInfo(IInterfaceQuery view) { return CreateAttachmentInfo(GetAnnotationHost(), _placement, _position); }

		public DonutAnnotationAttachment(IDonutBarPointView host, Placement placement, AnnotationPosition position)
		{
			_host = host;
			_placement = placement;
			_position = position;
		}

		private PointAttachmentInfo CreateAttachmentInfo(IDonutBarPointView pointView, Placement placement, AnnotationPosition position)
		{
			var cartesianGroupView = pointView._getCartesianSeriesView()._getCartesianGroupView();
			// An explicit placement decides the sign directly. The default placement and two other
			// loaded placements fall back to the point's own sign.
			bool isPositive = placement == (Placement)ChartDataLoader.GetIntValue(3);
			if (placement == default(Placement) || placement == (Placement)ChartDataLoader.GetIntValue(1) || placement == (Placement)ChartDataLoader.GetIntValue(14))
				isPositive = pointView._isPositive();

			double startAngle;
			IPoint point;
			bool xDirInside;
			AxisDirections directions;
			var verticalAxis = cartesianGroupView._verticalAxisView() as IRadialAxisLayout;
			// When the sign agrees with an unreversed radial axis, the label attaches at the
			// segment's end angle (start plus sweep) and faces outward. Otherwise it attaches at
			// the start angle and faces inside.
			if (!verticalAxis._scaleModel._getReversed() == isPositive)
			{
				startAngle = pointView._getStartAngle() + pointView._getSweep();
				xDirInside = false;
			}
			else
			{
				startAngle = pointView._getStartAngle();
				xDirInside = true;
			}
			point = pointView._getPointCoordOnDonutShape(startAngle, (pointView._getInnerRadius() + pointView._getRadius()) / 2);
			var sinAngle = MathHelper.sin(startAngle);

			var radialCenterArc = new Vector2D2(MathHelper.cos(startAngle), MathHelper.sin(startAngle));
			var radialStartArc = new Vector2D2(MathHelper.cos(startAngle + MathHelper.PI / 2), MathHelper.sin(startAngle + MathHelper.PI / 2));
			// For edge angles with a positive sine, such as π/2, both arc vectors point the
			// opposite way and the inside flag flips. At angle 0 the sine is 0, so nothing
			// changes.
			if (sinAngle > 0.0)
			{
				radialCenterArc = radialCenterArc.reverse();
				radialStartArc = radialStartArc.reverse();
				xDirInside = !xDirInside;
			}

			// Any position other than the loaded one flips the flag again, so together with the
			// sine flip the two changes can cancel out.
			if (position != (AnnotationPosition)ChartDataLoader.GetIntValue(1))
				xDirInside = !xDirInside;
			directions = ChartGeometryHelpers._getXYDirection(cartesianGroupView, startAngle);

			return new DonutAttachmentInfo2(point, radialStartArc, radialCenterArc, directions.xDir, directions.yDir, xDirInside);
		}
	}
}
