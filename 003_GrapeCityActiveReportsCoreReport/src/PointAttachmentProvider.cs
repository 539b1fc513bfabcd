/*
 * Computes where, and in which orientation, an annotation attaches to a data point given by
 * coordinates in an interface query. pointAttachmentInfo needs both the point and its placement. A
 * point flagged by _center() goes to the group view's center, and any other point goes through
 * ToAttachmentInfo. ToAttachmentInfo maps the coordinates through the axes' scale models and picks
 * the direction vectors from the axis mode and the placement. ToAxisValue adds the radial radius
 * offset where it applies.
 */
using GrapeCity.DataVisualization.Options;
using AxisOrientation = GrapeCity.DataVisualization.Chart.Orientation;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PointAttachmentProvider : PointAttachmentAgentBase
	{
		private readonly ICartesianGroupView groupView;

		protected ICartesianGroupView GetPlotView()
		{
			return this.groupView;
		}

		public override PointAttachmentInfo pointAttachmentInfo(IInterfaceQuery query)
		{
			IPoint2D point = base._queryInterface(query, "mMocH+7uNVcXH9ITU7TH40cxcl4") as IPoint2D;
			IAnnotationPlacement placement = base._queryInterface(query, "30wkugxsGqHw8Jb0wKN2E4X/OSA") as IAnnotationPlacement;
			// Returns null unless the query yields both an IPoint2D and an IAnnotationPlacement.
			if (point != null)
			{
				if (placement != null)
				{
					if (point._center())
					{
						AxisDirections directions = ChartGeometryHelpers._getXYDirection(this.GetPlotView(), default(double?));
						Vector2D2 xDir;
						Vector2D2 yDir;
						AxisMode axisMode = this.GetPlotView()._getCartesianPlotView()._getCartesianPlotDefinition()._getAxisMode();
						// In polar modes a centered annotation points along the middle of the
						// vertical radial axis sweep, with x a quarter turn from it. Its offset
						// directions are fixed to the horizon and (0, 1) rather than taken from
						// _getXYDirection.
						if (axisMode == AxisMode.Polygonal || axisMode == AxisMode.Radial)
						{
							IRadialAxisLayout radialAxis = this.GetPlotView()._verticalAxisView() as IRadialAxisLayout;
							double angle = radialAxis._startAngle() + radialAxis._sweep / 2.0;
							yDir = new Vector2D2(MathHelper.cos(angle), MathHelper.sin(angle));
							xDir = new Vector2D2(MathHelper.cos(angle + MathHelper.PI / 2.0), MathHelper.sin(angle + MathHelper.PI / 2.0));
							directions.xDir = Vector2D2.horizon();
							directions.yDir = new Vector2D2(0.0, 1.0);
						}
						else
						{
							xDir = directions.xDir;
							yDir = directions.yDir;
						}
						return new PointAttachmentInfo(new Point2D(this.GetPlotView().CenterX(), this.GetPlotView().CenterY()), xDir, yDir, directions.xDir, directions.yDir);
					}
					return this.ToAttachmentInfo(point.X, point.Y, placement.placement, placement.position);
				}
			}
			return null;
		}

		public PointAttachmentProvider(ICartesianGroupView view)
		{
			this.groupView = view;
		}

		/// <summary>
		/// Any direction the method doesn't set keeps its horizon/vertical default. The point stays
		/// null when an axis scale yields no value.
		/// </summary>
		private PointAttachmentInfo ToAttachmentInfo(double x, double y, Placement placement, AnnotationPosition position)
		{
			PointAttachmentInfo info = new PointAttachmentInfo(null, Vector2D2.horizon(), Vector2D2.vertical(), Vector2D2.horizon(), Vector2D2.vertical());
			AxisMode axisMode = this.GetPlotView()._getCartesianPlotView()._getCartesianPlotDefinition()._getAxisMode();
			// Polar modes take the angle from the vertical axis and the radius from the horizontal
			// one. The angle is used directly, with no PI/2 round trip as in the line provider.
			// Angle 0 and radius 10 place the point at (CenterX + 10, CenterY) with yDir (1, 0)
			// and xDir (0, 1).
			if (axisMode == AxisMode.Polygonal || axisMode == AxisMode.Radial)
			{
				double? angle = null;
				double? radius = null;
				IAxisView verticalAxis = this.GetPlotView()._verticalAxisView();
				IAxisView horizontalAxis = this.GetPlotView()._horizontalAxisView();
				if (this.GetPlotView()._getCartesianPlotView()._isSwapedAxes())
				{
					angle = this.ToAxisValue(verticalAxis, x);
					double? radiusValue = this.ToAxisValue(horizontalAxis, y);
					if (radiusValue.HasValue)
					{
						radius = radiusValue.Value;
					}
				}
				else
				{
					angle = this.ToAxisValue(verticalAxis, y);
					radius = this.ToAxisValue(horizontalAxis, x);
				}
				// The offset directions are set before the null check, so they are filled even
				// when the point can't be placed and the angle passed here is null.
				AxisDirections radialDirections = ChartGeometryHelpers._getXYDirection(this.GetPlotView(), angle);
				info.xOffsetDir = radialDirections.xDir;
				info.yOffsetDir = radialDirections.yDir;
				if (angle.HasValue && radius.HasValue)
				{
					info.yDir = new Vector2D2(MathHelper.cos(angle), MathHelper.sin(angle));
					info.xDir = new Vector2D2(MathHelper.cos(angle + MathHelper.PI / 2.0), MathHelper.sin(angle + MathHelper.PI / 2.0));
					info.point = new Point2D(this.GetPlotView().CenterX() + radius.Value * MathHelper.cos(angle), this.GetPlotView().CenterY() + radius.Value * MathHelper.sin(angle));
				}
				return info;
			}
			if (this.GetPlotView()._getCartesianPlotView()._isSwapedAxes())
			{
				double temp = x;
				x = y;
				y = temp;
			}
			// Cartesian modes start all four directions from _getXYDirection with no angle.
			AxisDirections directions = ChartGeometryHelpers._getXYDirection(this.GetPlotView(), default(double?));
			info.xOffsetDir = directions.xDir;
			info.xDir = directions.xDir;
			info.yOffsetDir = directions.yDir;
			info.yDir = directions.yDir;
			IAxisView valueAxis = this.GetPlotView()._verticalAxisView();
			IAxisView categoryAxis = this.GetPlotView()._horizontalAxisView();
			double? horizontalValue = this.ToAxisValue(categoryAxis, x);
			double? verticalValue = this.ToAxisValue(valueAxis, y);
			// A non-default position lets the placement override the annotation axes, and Top,
			// Left, Right and Bottom set fixed vectors. Auto, like the default position, flips
			// yDir for a negative data value. For example, y = -3 reverses the value axis
			// direction, so the annotation faces the other way along it.
			if (position != default(AnnotationPosition))
			{
				switch (placement)
				{
				case Placement.Auto:
					info.yDir = y < 0.0 ? directions.yDir.reverse() : info.yDir;
					break;
				case Placement.Top:
					info.yDir = Vector2D2.vertical();
					info.xDir = Vector2D2.horizon();
					break;
				case Placement.Left:
					info.yDir = new Vector2D2(-1.0, 0.0);
					info.xDir = Vector2D2.vertical();
					break;
				case Placement.Right:
					info.yDir = Vector2D2.horizon();
					info.xDir = new Vector2D2(0.0, 1.0);
					break;
				case Placement.Bottom:
					info.yDir = new Vector2D2(0.0, 1.0);
					info.xDir = new Vector2D2(-1.0, 0.0);
					break;
				}
			}
			else
			{
				info.yDir = y < 0.0 ? directions.yDir.reverse() : info.yDir;
			}
			// Reverses xDir whenever yDir.cross(xDir) is negative, so every placement ends with
			// the same handedness between the two axes.
			if (info.yDir.cross(info.xDir) < 0.0)
			{
				info.xDir = info.xDir.reverse();
			}
			if (horizontalValue.HasValue && verticalValue.HasValue)
			{
				info.point = new Point2D(horizontalValue.Value, verticalValue.Value);
			}
			return info;
		}

		/// <summary>
		/// Same radius offset rule as in the line provider, for a value that is never null: offset
		/// 2 turns 5 into 7 before scaling.
		/// </summary>
		private double? ToAxisValue(IAxisView axis, double value)
		{
			if (axis is IRadialAxisLayout)
			{
				IRadialAxisLayout radialAxis = axis as IRadialAxisLayout;
				if (radialAxis._getDefinition()._orientation == AxisOrientation.Horizontal)
				{
					return radialAxis._scaleModel._value(new double?(value + radialAxis._getRadiusOffset()));
				}
			}
			return axis._scaleModel._value(new double?(value));
		}
	}
}
