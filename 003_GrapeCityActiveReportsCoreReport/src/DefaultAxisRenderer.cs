/*
 * Draws one radial axis of a parallel radial chart as a ray from _center at an angle built from
 * the plot's start angle and _degree. Values are scaled from 0 at the center to _radius at the
 * tip. _initScale must run after _radius is set, because it fixes the scale range that
 * _toLocation, RenderTicks and LayoutContent all turn into points. They do this through the same
 * unit vector (cos, sin) of _calcInclination. LayoutContent computes each label's draw point,
 * rotation center and angle and stores them on the label views. RenderTicks later draws the axis
 * line, then the tick marks, then those labels.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal partial class DefaultAxisRenderer : DimensionAxis2, IPolarPosition, IAxisView2, IView, IInterfaceQuery
	{
		public DefaultAxisRenderer(IParallelPlotView plotView, IAxis2 axisOption, ICategoryValue category, IDimension dimension)
			: base(plotView, axisOption, category, dimension)
		{
		}

		/// <summary>
		/// Origin of the ray; every point this class computes is this point plus an offset, so it
		/// must be non-null before layout or rendering.
		/// </summary>
		public IPoint _center { get; set; }

		public double _radius { get; set; }

		/// <summary>
		/// Direction offset in degrees, added to the plot's startAngle in _calcInclination.
		/// </summary>
		public double _degree { get; set; }

		/// <summary>
		/// r is the scaled distance from the center; a missing or NaN value yields null. For
		/// example, inclination 90 and r = 40 give the point 40 units along +Y from the center.
		/// </summary>
		public override IPoint _toLocation(AggregateValue val)
		{
			double? r = _scale().value((double)val);

			if (r.HasValue)
			{
				if (DoubleHelper.isNaN(r) == false)
				{
					var inclination = _calcInclination() * MathHelper.PI / 180d;
					ISize basis = new RegionSize(MathHelper.cos(inclination), MathHelper.sin(inclination));
					return new Point2D(_center.X + r.Value * basis.width, _center.Y + r.Value * basis.height);
				}
			}

			return null;
		}

		protected override void LayoutContent(IRenderSurface renderStream, IRectangle bounds, IRenderState context)
		{
			base.LayoutContent(renderStream, bounds, context);

			var axisOption = _option();
			var scale = _scale();
			var inclination = _calcInclination() * MathHelper.PI / 180d;
			ISize basis = new RegionSize(MathHelper.cos(inclination), MathHelper.sin(inclination));
			double tickSize = MajorTickSize();
			// These offsets give tickSize·(sin, -cos), which is perpendicular to the basis (cos,
			// sin), so tick marks cross the ray at right angles.
			double tickWidth = tickSize * basis.height;
			double tickHeight = tickSize * basis.width;

			renderStream.beginTransform();
			StyleBuilder._applyStyle(renderStream, GridLineStyle());
			ChartOptionConverter._applyLineStyleFromStyleOption(renderStream, axisOption.majorTickStyle);

			foreach (var tickItem in GetTickItems())
			{
				// Tick items come from CreateTickItem, so each one is a
				// ParallelRadialAxisLabelView and this cast succeeds.
				var labelView = tickItem as IPolarLocationView;
				double? location = scale.value(labelView.TickValue());

				// Ticks without a scaled location keep their previous location, null at first, and
				// the label view then does not draw them.
				if (location.HasValue && DoubleHelper.isNaN(location) == false)
				{
					var title = renderStream.measureSingleLineString(labelView._title());

					// The planner returns an untyped list: draw point, rotation center, rotation
					// angle in degrees.
					var planningLocationOfGridLabel = _planningLocationOfGridLabel(axisOption, basis, tickWidth, tickHeight, location.Value, title);
					var locationOfGridLabel = (IPoint)ArrayExtensions.Get(planningLocationOfGridLabel, 0);
					var center = (IPoint)ArrayExtensions.Get(planningLocationOfGridLabel, 1);
					var angle = (double)ArrayExtensions.Get(planningLocationOfGridLabel, 2);

					labelView._setLocation(locationOfGridLabel);
					labelView._setCenter(center);
					labelView._setDegree(angle);
				}
			}

			renderStream.restoreTransform();
		}

		protected override IAxisTickInfo CreateTickItem(string text, double tick)
		{
			return new ParallelRadialAxisLabelView(this, text, tick);
		}

		protected double _calcInclination()
		{
			// Normalises startAngle + _degree - 180 into [0, 360). C# % keeps the dividend's sign,
			// so negatives get 360 added: startAngle 0 and _degree 90 give -90, then -90 % 360 +
			// 360 = 270.
			double angle = _plotView()._getDefinition()._plotConfigOption.startAngle + _degree - 180d;

			if (angle < 0d)
			{
				angle = angle % 360d + 360d;
			}
			else
			{
				angle %= 360d;
			}

			return angle;
		}

		public override void _initScale()
		{
			base._initScale();
			var scale = _scale();
			// Range [0, _radius] makes scale.value return the distance from _center, so the lowest
			// domain value sits at the center and the highest at the tip.
			var range = new List<double>() { 0d, _radius };
			scale._setRange(range);
		}

		protected override void RenderTicks(IRenderSurface renderStream, IRenderState context)
		{
			var inclination = _calcInclination() * MathHelper.PI / 180d;
			ISize basis = new RegionSize(MathHelper.cos(inclination), MathHelper.sin(inclination));

			// The axis line is drawn first, then the tick marks, then the labels, so the labels
			// paint over the lines.
			_drawAxisLine(renderStream, basis);

			double tickSize = MajorTickSize();
			double tickWidth = tickSize * basis.height;
			double tickHeight = tickSize * basis.width;
			var scale = _scale();

			foreach (double tick in scale.ticks())
			{
				double? location = scale.value(tick);

				if (location.HasValue && DoubleHelper.isNaN(location) == false)
				{
					_drawTick(renderStream, location.Value, tickWidth, tickHeight, basis);
				}
			}

			foreach (var tickItem in GetTickItems())
			{
				tickItem._render(renderStream, context);
			}
		}

		protected void _drawTick(IRenderSurface renderStream, double location, double tickWidth, double tickHeight, ISize basis)
		{
			var axisOption = _option();
			// A missing majorTicks setting counts as Outside, matching _getTickLocations.
			var tickMark = axisOption.majorTicks ?? TickMark.Outside;

			if (tickMark == TickMark.None) { return; }

			renderStream.beginTransform();
			{
				StyleBuilder._applyStyle(renderStream, GridLineStyle());
				ChartOptionConverter._applyLineStyleFromStyleOption(renderStream, axisOption.majorTickStyle);

				var tickLocations = _getTickLocations(axisOption, basis, tickWidth, tickHeight, location);
				var startPoint = ArrayExtensions.Get(tickLocations, 0);
				var endPoint = ArrayExtensions.Get(tickLocations, 1);
				renderStream.drawLine(startPoint.X, startPoint.Y, endPoint.X, endPoint.Y, null, null);
			}
			renderStream.restoreTransform();
		}

		private List<IPoint> _getTickLocations(IAxis2 axisOption, ISize basis, double tickWidth, double tickHeight, double location)
		{
			// Point on the ray at this tick's distance; each branch returns the start and end of
			// the tick segment.
			IPoint startPoint = new Point2D(_center.X + location * basis.width, _center.Y + location * basis.height);

			TickMark tickMark = axisOption.majorTicks.HasValue ? axisOption.majorTicks.Value : TickMark.Outside;

			// Cross centers the tick on the ray. Outside runs from the positive perpendicular side
			// to the ray, Inside runs from the ray to the negative side, and any other mark gives
			// a zero-length segment.
			if (tickMark == TickMark.Cross)
			{
				return new List<IPoint>()
				{
					new Point2D(startPoint.X + tickWidth / 2d, startPoint.Y - tickHeight / 2d),
					new Point2D(startPoint.X - tickWidth / 2d, startPoint.Y + tickHeight / 2d),
				};
			}

			if (tickMark == TickMark.Outside)
			{
				return new List<IPoint>() { new Point2D(startPoint.X + tickWidth, startPoint.Y - tickHeight), startPoint };
			}

			if (tickMark == TickMark.Inside)
			{
				return new List<IPoint>() { startPoint, new Point2D(startPoint.X - tickWidth, startPoint.Y + tickHeight) };
			}

			return new List<IPoint>() { startPoint, startPoint };
		}

		private List<object> _planningLocationOfGridLabel(IAxis2 axisOption, ISize basis, double tickWidth, double tickHeight, double location, ISize titleLengthOfGridLabel)
		{
			// Element 0 is the outer end for Outside, the positive half-end for Cross, and the ray
			// point for Inside.
			IPoint tickEnd = ArrayExtensions.Get(_getTickLocations(axisOption, basis, tickWidth, tickHeight, location), 0);
			List<double?> labelAngles = axisOption.labelAngle;

			double labelAngle = 0d;
			if (labelAngles != null && labelAngles.Count > 0)
			{
				// Only the first labelAngle entry is used, rounded; when there is none, the
				// automatic branch below applies.
				labelAngle = MathHelper.round(ArrayExtensions.Get(labelAngles, 0));
			}

			double angle = _calcInclination();

			// With no label angle, the inclination is folded into [0, 90) by quadrant. The anchor
			// is pushed perpendicular to the ray by half the title's width or height, depending on
			// the quadrant. For example, inclination 200 gives angle 20 and a shift of height/2.
			// The draw point lies half a width left of the anchor and half a height below it.
			if (labelAngle == 0d)
			{
				IPoint anchor;

				if (angle >= 270d)
				{
					angle -= 270d;
					anchor = new Point2D(tickEnd.X + titleLengthOfGridLabel.width / 2d * basis.height, tickEnd.Y - titleLengthOfGridLabel.width / 2d * basis.width);
				}
				else if (angle >= 180d)
				{
					angle -= 180d;
					anchor = new Point2D(tickEnd.X + titleLengthOfGridLabel.height / 2d * basis.height, tickEnd.Y - titleLengthOfGridLabel.height / 2d * basis.width);
				}
				else if (angle >= 90d)
				{
					angle -= 90d;
					anchor = new Point2D(tickEnd.X + titleLengthOfGridLabel.width / 2d * basis.height, tickEnd.Y - titleLengthOfGridLabel.width / 2d * basis.width);
				}
				else
				{
					anchor = new Point2D(tickEnd.X + titleLengthOfGridLabel.height / 2d * basis.height, tickEnd.Y - titleLengthOfGridLabel.height / 2d * basis.width);
				}

				return new List<object>()
				{
					new Point2D(anchor.X - titleLengthOfGridLabel.width / 2d, anchor.Y + titleLengthOfGridLabel.height / 2d),
					anchor,
					angle,
				};
			}

			// A positive label angle adds to the inclination, and a negative one adds after a
			// 180-degree turn: inclination 100 with labelAngle -30 gives 250.
			if (labelAngle > 0d)
			{
				angle += labelAngle;
			}
			else
			{
				angle = angle + 180d + labelAngle;
			}

			// The center moves from tickEnd by half the title height, scaled by cos(labelAngle),
			// in the direction angle - 90 degrees.
			double shiftX = titleLengthOfGridLabel.height * MathHelper.cos(labelAngle * MathHelper.PI / 180d) / 2d * MathHelper.cos(angle * MathHelper.PI / 180d - MathHelper.PI / 2d);
			double shiftY = titleLengthOfGridLabel.height * MathHelper.cos(labelAngle * MathHelper.PI / 180d) / 2d * MathHelper.sin(angle * MathHelper.PI / 180d - MathHelper.PI / 2d);
			IPoint center = new Point2D(tickEnd.X + shiftX, tickEnd.Y + shiftY);

			if (angle < 0d)
			{
				angle = angle % 360d + 360d;
			}
			else
			{
				angle %= 360d;
			}

			var locationOfGridLabel = new Point2D(center.X, center.Y + titleLengthOfGridLabel.height / 2d);

			// Angles in (90, 270] have 180 subtracted: inclination 100 with labelAngle 30 gives
			// 130, returned as -50.
			if (angle > 270d)
			{
				return new List<object>() { locationOfGridLabel, center, angle };
			}

			if (angle > 180d)
			{
				return new List<object>() { locationOfGridLabel, center, angle - 180d };
			}

			if (angle > 90d)
			{
				return new List<object>() { locationOfGridLabel, center, angle - 180d };
			}

			return new List<object>() { locationOfGridLabel, center, angle };
		}
	}
}
