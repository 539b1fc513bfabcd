/*
 * Lays out and draws a radial coordinate system. LayoutCore asks the layout policy for plot
 * rectangles and stores the centre of the plot logic rectangle. It then refills the horizontal and
 * vertical axis layouts with only the axes that have a scale, lays them out, and calls the base
 * layout. LayoutPlotView passes the stored centre to each plot view, so it relies on LayoutCore
 * having run first. Rendering draws one donut per vertical axis, and the two traversal methods
 * walk horizontal axes as rays and vertical axes as circles.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class CoordinateSystemView : CartesianSystemBase, IRadialAxisTraversal, ICartesianCoordinateSystem, ICoordinateSystemView, IView, IInterfaceQuery, IIdentifiable, IDisposableView, IChartBinding
	{
		/// <summary>
		/// Holds the centre from the last layout that returned plot rectangles. It is null until
		/// then, and a later layout that returns none leaves the old value in place.
		/// </summary>
		private IPoint plotCenter;

		public CoordinateSystemView(IPlotView plotView, ICoordinateSystemDefinition definition)
			: base(plotView, definition)
		{
			this.plotCenter = null;
		}

		protected override ICoordinateSystemLayoutPolicy CreateFallbackLayoutBuilder()
		{
			// The base uses this radar layout policy as the fallback when it resolves a layout
			// builder.
			return new RadarCoordinateSystemLayout();
		}

		protected override void LayoutCore(IRenderSurface surface, IRectangle bounds, IRenderState state)
		{
			IPlotRects plotRects = ResolveLayoutBuilder()._layoutCoordinateSystem(surface, bounds, state, this);
			// When the builder returns no rectangles, plotCenter is not updated.
			if (plotRects != null)
			{
				IRectangle plotLogicRect = plotRects._plotLogicRect;
				this.plotCenter = plotLogicRect.center;
			}
			CoordinateAxisView horizontalAxes = GetHorizontalAxisLayout();
			CoordinateAxisView verticalAxes = GetVerticalAxisLayout();
			// Both axis layouts are emptied before being refilled, so each layout pass starts from
			// a fresh set of axes.
			horizontalAxes._clear();
			verticalAxes._clear();
			// Only axes whose scale model reports a scale are added; axes without one take no part
			// in axis layout.
			ArrayExtensions.forEach<IAxisView>(
				ArrayExtensions.filter<IAxisView>(_getHorizontalAxisViews(), axisView => axisView._scaleModel._hasScale()),
				axisView => horizontalAxes.AddAxisView(axisView));
			ArrayExtensions.forEach<IAxisView>(
				ArrayExtensions.filter<IAxisView>(_getVerticalAxisViews(), axisView => axisView._scaleModel._hasScale()),
				axisView => verticalAxes.AddAxisView(axisView));
			verticalAxes._layout(surface, bounds, state);
			horizontalAxes._layout(surface, bounds, state);
			base.LayoutCore(surface, bounds, state);
		}

		protected override void LayoutPlotView(IRenderSurface surface, IRectangle bounds, IRenderState state)
		{
			IPlotViewBase[] plotViews = _getPlotViews();
			// The loop start and step come from ChartDataLoader lookups. Each plot view, cast with
			// as, receives the centre stored by LayoutCore before the base lays out the plot
			// views.
			for (int i = ChartDataLoader.GetIntValue(0); i < plotViews.Length; i += ChartDataLoader.GetIntValue(1))
			{
				((object)plotViews[i] as ICartesianPlotView)._setCenter(this.plotCenter);
			}
			base.LayoutPlotView(surface, bounds, state);
		}

		public override void _renderCartesianSystem(IRenderSurface surface, IRenderState state)
		{
			// Nothing is drawn during the label pass.
			if (!state._renderLabel)
			{
				surface.beginTransform();
				surface.strokeWidth = ChartDataLoader.GetDoubleValue(0);
				// The plot-area fill is applied first, and the donuts are filled only when that
				// fill is not transparent.
				ApplyPlotAreaFill(surface);
				if (!ColorUtilities._isTransparent(surface.fill))
				{
					foreach (IAxisView axisView in _getVerticalAxisViews())
					{
						DrawAxisDonut(surface, (object)axisView as IRadialAxisLayout);
					}
				}
				// Clearing the fill means the second round of donuts draws outlines only. That
				// round runs only when the plot-area line sets a stroke width above the
				// ChartDataLoader threshold.
				StyleBuilder._applyFill(surface, ChartColor.None());
				ApplyPlotAreaLine(surface);
				double? strokeWidth = surface.strokeWidth;
				if (strokeWidth.HasValue)
				{
					strokeWidth = surface.strokeWidth;
					if (strokeWidth > ChartDataLoader.GetDoubleValue(0))
					{
						foreach (IAxisView axisView in _getVerticalAxisViews())
						{
							DrawAxisDonut(surface, (object)axisView as IRadialAxisLayout);
						}
					}
				}
				// Restores the transform begun at the start of this method.
				surface.restoreTransform();
			}
		}

		private void DrawAxisDonut(IRenderSurface surface, IRadialAxisLayout axis)
		{
			// _innerRadius is treated as a fraction of _radius. For example, a radius of 100 and
			// an _innerRadius of 0.3 give an inner radius of 30.
			double innerRadius = axis._innerRadius * axis._radius;
			double radius = axis._radius;
			double startAngle = axis._startAngle();
			double sweep = axis._sweep;
			double centerX = axis.CenterX;
			double centerY = axis.CenterY;
			surface.drawDonut(centerX, centerY, radius, innerRadius, startAngle, sweep, null, null);
		}

		/// <summary>
		/// The cancel flag is checked before each visit, so a visitor can stop the walk. A null
		/// context never cancels.
		/// </summary>
		public void _traverseRayAxisView<TContext>(IViewVisitor<IRadialAxisLayout, TContext> visitor, TContext context) where TContext : IEventState
		{
			foreach (IAxisView axisView in _getHorizontalAxisViews())
			{
				if (context != null && context._cancel)
				{
					return;
				}
				visitor.Invoke((object)axisView as IRadialAxisLayout, context);
			}
		}

		public void _traverseCircleAxisView<TContext>(IViewVisitor<IRadialAxisLayout, TContext> visitor, TContext context) where TContext : IEventState
		{
			foreach (IAxisView axisView in _getVerticalAxisViews())
			{
				if (context != null && context._cancel)
				{
					return;
				}
				visitor.Invoke((object)axisView as IRadialAxisLayout, context);
			}
		}
	}
}
