/*
 * Lays out a radial chart coordinate system. Only views that are cartesian and also implement
 * IRadialAxisTraversal are accepted; any other view yields null from FilterView.
 * CreateCoordinateSystem measures the vertical axis views to reserve height, then derives a radius
 * and a center from the rest of the bounds. Vertical views get angle ranges and horizontal views
 * get radius ranges, and each side's origins are then mapped through the other side's first axis.
 * Every axis is then arranged against one shared rectangle, and the method returns a square plot
 * rectangle around the center.
 */
using System.Collections.Generic;
using PolarAxisPosition = GrapeCity.DataVisualization.Options.AxisPosition;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class RadialLayout : CoordinateSystemLayoutBase<IRadialAxisTraversal>
	{
		/// <summary>
		/// Set once in the constructor; it multiplies the radius derived from the smaller side of
		/// the available area.
		/// </summary>
		private double zoom;

		public RadialLayout(double zoomRatio)
		{
			zoom = zoomRatio;
		}

		protected override IRadialAxisTraversal FilterView(ICoordinateSystemView viewModel)
		{
			// Only cartesian views that also traverse radial axes are laid out radially.
			if (!(viewModel is ICartesianCoordinateSystem)) return default(IRadialAxisTraversal);
			return viewModel is IRadialAxisTraversal convertedVM ? convertedVM : null;
		}

		protected override IPlotRects CreateCoordinateSystem(IRadialAxisTraversal viewModel, IRenderSurface measurer, IRenderState dx, IRectangle _rect)
		{
			// When a direction can scroll, that side of the bounds is divided by the view size, so
			// a 200-wide rect with view size 0.5 gives 400-wide bounds.
			double hcv = viewModel._horizontalCanScroll() ? viewModel._horizontalViewSize : ChartDataLoader.GetDoubleValue(1);
			double vcv = viewModel._verticalCanScroll() ? viewModel._verticalViewSize : ChartDataLoader.GetDoubleValue(1);
			// Only views whose scale model has a scale are kept; the horizontal ones later get
			// radius ranges and the vertical ones get angle ranges.
			List<IRadialAxisLayout> axisViews = ArrayExtensions.asArray<IRadialAxisLayout>(ArrayExtensions.filter<IAxisView>(viewModel._getHorizontalAxisViews(), a => a._scaleModel._hasScale()));
			List<IRadialAxisLayout> scaleViews = ArrayExtensions.asArray<IRadialAxisLayout>(ArrayExtensions.filter<IAxisView>(viewModel._getVerticalAxisViews(), a => a._scaleModel._hasScale()));
			Rectangle bounds = new Rectangle(_rect.Left, _rect.Top, _rect.width / hcv, _rect.height / vcv);
			double totalAxisLabelHeight = ChartDataLoader.GetDoubleValue(0);
			List<double> top_increment_list = new List<double> { };
			List<double> set_top_increment_height_list = new List<double> { };
			// An entry is pushed for each vertical view, even one whose position is None, so index
			// axis_index in both lists lines up with scaleViews.
			for (int axis_index = ChartDataLoader.GetIntValue(0); axis_index < scaleViews.Count; axis_index += ChartDataLoader.GetIntValue(1))
			{
				var axisView = ArrayExtensions.Get(scaleViews, axis_index);
				ArrayExtensions.Push(top_increment_list, new double[ChartDataLoader.GetIntValue(1)]);
				ArrayExtensions.Push(set_top_increment_height_list, new double[ChartDataLoader.GetIntValue(1)]);
				if (axisView.position != PolarAxisPosition.None)
				{
					ISize measure_ = axisView._measure(measurer, new RegionSize(bounds.width, bounds.height))._size;
					// The increment is the measured height minus the label height and the line
					// width, while the full height is stored separately; for example, 30 measured,
					// 10 label and 2 line width give 18 and 30, and the total grows by 18.
					ArrayExtensions.Set(top_increment_list, axis_index, ArrayExtensions.Get(top_increment_list, axis_index) + (measure_.height - axisView._axisLabelHeight - axisView._getAxisLineWidth()));
					ArrayExtensions.Set(set_top_increment_height_list, axis_index, ArrayExtensions.Get(set_top_increment_height_list, axis_index) + measure_.height);
					totalAxisLabelHeight += ArrayExtensions.Get(top_increment_list, axis_index);
				}
			}
			IRectangle source_ = bounds.clone();
			// The reserved label height is removed before the radius is taken, so the circle fits
			// in the remaining area.
			source_.height -= totalAxisLabelHeight;
			double radius_ = MathHelper.smaller(source_.width, source_.height) * ChartDataLoader.GetDoubleValue(29) * zoom;
			IPoint vec2_ = new Point2D(
				source_.Left + source_.width / ChartDataLoader.GetDoubleValue(16),
				source_.Top + source_.height / ChartDataLoader.GetDoubleValue(16));
			if (radius_ >= ChartDataLoader.GetDoubleValue(1))
			{
				radius_ = radius_ - ChartDataLoader.GetDoubleValue(29);
			}
			var angleAxisView_ = ArrayExtensions.Get(scaleViews, ChartDataLoader.GetIntValue(0));
			var radiusAxisView_ = ArrayExtensions.Get(axisViews, ChartDataLoader.GetIntValue(0));
			foreach (var scaleModel in scaleViews)
			{
				SetAngleRange(scaleModel, scaleModel._startAngle(), scaleModel._sweep);
			}
			foreach (var scaleModel in axisViews)
			{
				// The inner radius acts as a fraction of the outer radius: 0.25 with a radius of
				// 100 gives the range 25 to 100.
				SetRadiusRange(scaleModel, scaleModel._innerRadius * radius_, radius_);
			}
			// A vertical view's origin is mapped through the first radius axis, with its radius
			// offset added, only when it lies between that axis's minimum and maximum; values
			// outside that range leave the origin unchanged.
			if (radiusAxisView_ != null)
			{
				var min_ = radiusAxisView_._scaleModel._minimum ?? ChartDataLoader.GetDoubleValue(0);
				var max_ = radiusAxisView_._scaleModel._maximum ?? ChartDataLoader.GetDoubleValue(0);
				foreach (var scaleModel in scaleViews)
				{
					var value = scaleModel._getAcutalOrigin();
					if (value != null)
					{
						if (value >= min_ && value <= max_)
						{
							scaleModel._setOriginRadius(radiusAxisView_._scaleModel._value(value + (radiusAxisView_ != null ? radiusAxisView_._getRadiusOffset() : ChartDataLoader.GetDoubleValue(0))));
						}
					}
				}
			}
			// Mirrors the block above: horizontal views' origins become angles on the first angle
			// axis when in range.
			if (angleAxisView_ != null)
			{
				var min_ = angleAxisView_._scaleModel._minimum ?? ChartDataLoader.GetDoubleValue(0);
				var max_ = angleAxisView_._scaleModel._maximum ?? ChartDataLoader.GetDoubleValue(0);
				foreach (var scaleModel in axisViews)
				{
					var value = scaleModel._getAcutalOrigin();
					if (value != null)
					{
						if (value >= min_ && value <= max_)
						{
							scaleModel._setOriginAngle(angleAxisView_._scaleModel._value(value));
						}
					}
				}
			}
			IRectangle chart_view_bounds_ = source_.clone();
			double total = ChartDataLoader.GetDoubleValue(0);
			// Each vertical axis gets the base radius plus the running total of earlier measured
			// heights, so heights 30 then 20 put the second axis at radius + 30.
			for (int axis_index = ChartDataLoader.GetIntValue(0); axis_index < scaleViews.Count; axis_index += ChartDataLoader.GetIntValue(1))
			{
				var view = ArrayExtensions.Get(scaleViews, axis_index);
				total = ArrangeSeries(view, measurer, dx, chart_view_bounds_, radius_ + total, vec2_, total, ArrayExtensions.Get(set_top_increment_height_list, axis_index), ArrayExtensions.Get(top_increment_list, axis_index));
			}
			// Horizontal axes are measured only when positioned, but every one is arranged with
			// the base radius.
			foreach (var scaleModel in axisViews)
			{
				if (scaleModel.position != PolarAxisPosition.None)
				{
					var chart_bounds_ = new RegionSize(source_.height * ChartDataLoader.GetDoubleValue(29) + radius_ * ChartDataLoader.GetDoubleValue(29), source_.width * ChartDataLoader.GetDoubleValue(29));
					scaleModel._measure(measurer, chart_bounds_);
				}
				ArrangeAxis(scaleModel, measurer, dx, chart_view_bounds_, radius_, vec2_);
			}
			// The plot area is the square enclosing the circle around the computed center.
			return new PlotCoordinateSystem(
				new Rectangle(
					vec2_.X - radius_,
					vec2_.Y - radius_,
					radius_ * ChartDataLoader.GetDoubleValue(16),
					radius_ * ChartDataLoader.GetDoubleValue(16)),
				null);
		}

		private void SetAngleRange(IRadialAxisLayout scaleModel, double startAngle, double sweep)
		{
			scaleModel._scaleModel._setRange(new List<double> { startAngle, startAngle + sweep });
		}

		private void SetRadiusRange(IRadialAxisLayout scaleModel, double innerRadius, double outterRadius)
		{
			scaleModel._scaleModel._setRange(new List<double> { innerRadius, outterRadius });
		}

		private void ArrangeAxis(IRadialAxisLayout axisView, IRenderSurface measurer, IRenderState dx, IRectangle _rect, double radius, IPoint _vec2)
		{
			// Radius and center are assigned before _layout is called, so the layout uses this
			// pass's geometry.
			axisView._radius = radius;
			axisView.CenterX = _vec2.X;
			axisView.CenterY = _vec2.Y;
			axisView._layout(measurer, _rect, dx);
			IAxisTitleView titleView = axisView._titleView();
			// The title is laid out only when a title view exists.
			if (titleView != null)
			{
				titleView._layout(measurer, _rect, dx);
			}
		}

		/// <summary>
		/// Re-applies the angle range, arranges the axis, then grows the shared rectangle's height
		/// in place, so later calls see the taller rectangle. It returns the running total
		/// increased by this axis's full measured height.
		/// </summary>
		protected double ArrangeSeries(IRadialAxisLayout AxisView, IRenderSurface measurer, IRenderState dx, IRectangle _rect, double radius, IPoint _vec2, double total, double top_increment_height, double top_increment)
		{
			SetAngleRange(AxisView, AxisView._startAngle(), AxisView._sweep);
			ArrangeAxis(AxisView, measurer, dx, _rect, radius, _vec2);
			_rect.height += top_increment;
			total += top_increment_height;
			return total;
		}
	}
}
