/*
 * Turns a line segment taken from an interface query into plot-space endpoints for a chart line
 * annotation. lineAttachmentInfo resolves each end either to the group view's center or, through
 * ToPlotPoint, from data coordinates. ToPlotPoint converts through the axes' scale models, with
 * polar geometry for the Polygonal and Radial axis modes and plain axis values otherwise.
 * ToAxisValue applies the radial radius offset. The group view passed to the constructor is the
 * only state.
 */
using AxisOrientation = GrapeCity.DataVisualization.Chart.Orientation;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	using GrapeCity.DataVisualization.Options;

	internal class LineAttachmentProvider : LineAttachmentProviderBase
	{
		private readonly ICartesianGroupView groupView;

		/// <summary>
		/// Returns null when the query yields no ILineSegment or when either end can't be mapped to
		/// the plot. An end flagged by _center() is pinned to the group view's center instead of
		/// being converted.
		/// </summary>
		public override ILineEndpoints lineAttachmentInfo(IInterfaceQuery query)
		{
			ILineSegment segment = base._queryInterface(query, "NpjD3YG/hpN78PBL5ZnXOo+KCko") as ILineSegment;
			if (segment == null)
			{
				return null;
			}
			IPoint start;
			if (segment._start()._center())
			{
				start = new Point2D(this.groupView.CenterX(), this.groupView.CenterY());
			}
			else
			{
				start = this.ToPlotPoint(segment._start().X, segment._start().Y);
			}
			IPoint end;
			if (segment.GetEnd()._center())
			{
				end = new Point2D(this.groupView.CenterX(), this.groupView.CenterY());
			}
			else
			{
				end = this.ToPlotPoint(segment.GetEnd().X, segment.GetEnd().Y);
			}
			// ToPlotPoint returns null when an axis scale gives no value for a coordinate, so a
			// single unmappable end drops the whole line.
			if (start == null || end == null)
			{
				return null;
			}
			ILineEndpoints info = new LineAttachmentInfo();
			info.start = start;
			info.EndPoint = end;
			return info;
		}

		private ICartesianGroupView GetGroupView()
		{
			return this.groupView;
		}

		public LineAttachmentProvider(ICartesianGroupView view)
		{
			this.groupView = view;
		}

		/// <summary>
		/// A missing coordinate falls back to the minimum of the axis it is plotted on. For
		/// example, a line end with no Y starts at the value axis minimum. Returns null if either
		/// scaled value is null.
		/// </summary>
		private IPoint ToPlotPoint(double? x, double? y)
		{
			IPoint result = null;
			AxisMode axisMode = this.GetGroupView()._getCartesianPlotView()._getCartesianPlotDefinition()._getAxisMode();
			// In the Polygonal and Radial modes the vertical axis gives the angle and the
			// horizontal axis the radius. Swapped axes only change which data coordinate feeds
			// which axis.
			if (axisMode == AxisMode.Polygonal || axisMode == AxisMode.Radial)
			{
				double? angle = null;
				double? radius = null;
				IAxisView verticalAxis = this.GetGroupView()._verticalAxisView();
				IAxisView horizontalAxis = this.GetGroupView()._horizontalAxisView();
				if (!x.HasValue)
				{
					if (this.GetGroupView()._getCartesianPlotView()._isSwapedAxes())
					{
						x = verticalAxis._scaleModel._minimum;
					}
					else
					{
						x = horizontalAxis._scaleModel._minimum;
					}
				}
				if (!y.HasValue)
				{
					if (this.GetGroupView()._getCartesianPlotView()._isSwapedAxes())
					{
						y = horizontalAxis._scaleModel._minimum;
					}
					else
					{
						y = verticalAxis._scaleModel._minimum;
					}
				}
				if (this.GetGroupView()._getCartesianPlotView()._isSwapedAxes())
				{
					double? angleValue = this.ToAxisValue(verticalAxis, x);
					if (angleValue.HasValue)
					{
						// Adding PI/2 here and subtracting it again at the direction step cancels
						// out. An angle value of 0 gives angle PI/2, then direction 0, and a point
						// at (CenterX + radius, CenterY).
						angle = angleValue.Value + MathHelper.PI / 2.0;
					}
					double? radiusValue = this.ToAxisValue(horizontalAxis, y);
					if (radiusValue.HasValue)
					{
						radius = radiusValue.Value;
					}
				}
				else
				{
					double? angleValue = this.ToAxisValue(verticalAxis, y);
					if (angleValue.HasValue)
					{
						angle = angleValue.Value + MathHelper.PI / 2.0;
					}
					radius = this.ToAxisValue(horizontalAxis, x);
				}
				if (angle.HasValue && radius.HasValue)
				{
					double direction = angle.Value - MathHelper.PI / 2.0;
					result = new Point2D(this.GetGroupView().CenterX() + radius.Value * MathHelper.cos(direction), this.GetGroupView().CenterY() + radius.Value * MathHelper.sin(direction));
				}
				return result;
			}
			// In Cartesian modes the swap exchanges the data coordinates, so x always feeds the
			// horizontal axis and y the vertical one.
			if (this.GetGroupView()._getCartesianPlotView()._isSwapedAxes())
			{
				double? temp = x;
				x = y;
				y = temp;
			}
			IAxisView valueAxis = this.GetGroupView()._verticalAxisView();
			IAxisView categoryAxis = this.GetGroupView()._horizontalAxisView();
			if (!x.HasValue)
			{
				x = categoryAxis._scaleModel._minimum;
			}
			if (!y.HasValue)
			{
				y = valueAxis._scaleModel._minimum;
			}
			double? horizontalValue = this.ToAxisValue(categoryAxis, x);
			double? verticalValue = this.ToAxisValue(valueAxis, y);
			if (horizontalValue.HasValue && verticalValue.HasValue)
			{
				result = new Point2D(horizontalValue.Value, verticalValue.Value);
			}
			return result;
		}

		/// <summary>
		/// For a radial layout whose definition is horizontal, the radius offset is added before
		/// scaling and null is taken as 0. Value 5 with offset 2 is scaled as 7. Every other axis
		/// scales the value unchanged, null included.
		/// </summary>
		private double? ToAxisValue(IAxisView axis, double? value)
		{
			if (axis is IRadialAxisLayout)
			{
				IRadialAxisLayout radialAxis = axis as IRadialAxisLayout;
				if (radialAxis._getDefinition()._orientation == AxisOrientation.Horizontal)
				{
					IAxisScaleModel scaleModel = radialAxis._scaleModel;
					return scaleModel._value((value.HasValue ? value.Value : 0.0) + radialAxis._getRadiusOffset());
				}
			}
			return axis._scaleModel._value(value);
		}
	}
}
