/*
 * Builds and lays out the sector-shaped category elements of a radial axis.
 * CreateCategoryValueViews turns each scale data tick into a RadialElement whose sector is
 * centered on the tick's scaled angle. It attaches the chart points whose X scale value equals
 * that tick, found by walking every plot view with a TickContext visitor. OnLayoutCompleted later
 * reshapes the cached ticks with the same center and radii.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {

	internal class RadialSeriesView : RadialAxisView {
		public RadialSeriesView(ICoordinateSystemView coordinateSystemView, IAxisDefinition axisDefinition)
		: base(coordinateSystemView, axisDefinition) {
		}

		protected override string GetIdSuffix() {
			// In a cartesian owner, the suffix is built from this view's position among the
			// owner's vertical axis views.
			if (Owner is ICartesianCoordinateSystem) {
				string index = ObjectExtensions.toString(ArrayExtensions.indexOf<IAxisView>((Owner as ICartesianCoordinateSystem)._getVerticalAxisViews(), (IAxisView)this));
				return PolygonHelper.SerializeValue("Value" + index);
			}

			return base.GetIdSuffix();
		}

		protected override List<IAxisTick> CreateCategoryValueViews(IDataTickScale scale) {
			List<IAxisTick> result = new List<IAxisTick>();
			double range = scale.niceMax() - scale.niceMin();

			// An empty or inverted range falls back to the tick count, so 4 ticks give range 4.
			// With no ticks the method returns an empty list before any division.
			if (range <= 0d) {
				if (scale._dataTicks().Count > 0) {
					range = scale._dataTicks().Count;
				} else {
					return result;
				}
			}

			// This is the angular width of each sector, so a sweep of 360 over range 4 gives 90.
			double sweep = _sweep / range;
			double outerRadius = _radius;
			double innerRadius = _innerRadius * _radius;

			foreach (double tick in scale._dataTicks()) {
				TickContext context = new TickContext();
				context.Value = tick;
				double? value = scale.value(context.Value);

				if (!value.HasValue || DoubleHelper.isNaN(value)) {
					continue;
				}

				// The sector is centered on the tick angle: an angle of 90 with width 90 starts at
				// 45.
				double startAngle = value.Value - sweep / 2d;
				AggregateValue itemValue = _itemValue(context.Value);
				context.Points = new List<IChartPointView>();
				IPlotViewBase[] plotViews = _getCoordinateSystemView()._getPlotViews();

				if (plotViews != null && plotViews.Length != 0) {
					foreach (IPlotViewBase plotView in plotViews) {
						// A single visitor per tick is shared across plot views, so they all fill
						// the same Points list.
						if (context.PointVisitor == null) {
							context.PointVisitor = new IViewVisitor<IChartPointView, IEventState>(context.VisitPoint);
						}
						plotView._traversePointView<IEventState>(context.PointVisitor, null);
					}
				}

				SectorShape shape = new SectorShape(new Point2D(CenterX, CenterY), outerRadius, innerRadius, startAngle, sweep);
				RadialElement element = new RadialElement(itemValue, this, context.Points, shape, scale.value(context.Value).Value);
				element._setTick(context.Value);
				ArrayExtensions.Push<IAxisTick>(result, new IAxisTick[] { element });
			}

			return result;
		}

		protected override void OnLayoutCompleted() {
			if (categoryValueCache == null || categoryValueCache.Count <= 0) {
				return;
			}

			IAxisScaleModel scaleModel = _scaleModel;
			double outerRadius = _radius;
			double innerRadius = _innerRadius * _radius;
			// Here the width is divided by the cached tick count, not by the scale range.
			double sweep = _sweep / categoryValueCache.Count;

			foreach (IAxisTick tick in categoryValueCache) {
				double? value = scaleModel._value(tick._getTick());

				if (value.HasValue && !DoubleHelper.isNaN(value)) {
					double startAngle = value.Value - sweep / 2d;
					SectorShape shape = new SectorShape(new Point2D(CenterX, CenterY), outerRadius, innerRadius, startAngle, sweep);
					tick._layout(shape);
				}
			}
		}

		private sealed class TickContext {
			public double Value;
			public List<IChartPointView> Points;
			public IViewVisitor<IChartPointView, IEventState> PointVisitor;

			internal void VisitPoint(IChartPointView pointView, IEventState state) {
				if (pointView is ICartesianPointView) {
					ICartesianPointView cartesianPoint = pointView as ICartesianPointView;
					double? scaleValue = cartesianPoint._getCartesianSeriesView()._getCartesianGroupView()._getXScaleValue(cartesianPoint);
					double tickValue = Value;

					// Only exact matches are kept, and a null scale value never matches.
					if (scaleValue == tickValue) {
						ArrayExtensions.Push<IChartPointView>(Points, new IChartPointView[] { pointView });
					}
				}
			}
		}
	}
}
