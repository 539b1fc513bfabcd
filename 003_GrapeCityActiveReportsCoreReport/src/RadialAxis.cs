/*
 * Lays out and draws one axis of a polar chart, either as a ray running outward from the centre or
 * as an arc around it, chosen by GetOrientation(). _measure sizes the axis band from the largest
 * tick label, the tick length, the line width, the title and the padding, and stores labelBounds
 * and _axisLabelHeight for later use. OnBeforeLayout then clears the tick and grid collections,
 * refreshes the scale and rebuilds labels, ticks, grid lines and the title in that order,
 * optionally hiding overlapping labels; RenderBody draws the results. All stages share the centre,
 * radius, inner-radius fraction, sweep and start or origin angle held in fields, which need values
 * before layout runs.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class RadialAxis : AxisView<IAxisDefinition, ICoordinateSystemView>, IRadialAxisLayout, IAxisView, IView, IInterfaceQuery, IIdentifiable, IAxisOptionModel, IElementView, IChartBinding, ITickValueBuilder
	{
		/// <summary>
		/// Base angle of the axis; _startAngle() adds a fixed rotation to it, and the degree
		/// accessors convert it in and out by the same factor, so a value set through
		/// _setStartAngleDegree reads back unchanged.
		/// </summary>
		private double startAngle;
		/// <summary>
		/// When set, replaces the computed start angle in label, tick and grid layout and in the
		/// straight axis line; the arc branch of RenderAxisLine still uses _startAngle().
		/// </summary>
		private double? originAngle;
		/// <summary>
		/// When set, replaces the radius-derived base radius in label and tick placement and in the
		/// drawn arc radius; grid lines ignore it.
		/// </summary>
		private double? originRadius;
		/// <summary>
		/// Largest tick-label size, stored at the end of _measure and read by MeasureLabelExtent,
		/// so _shape depends on _measure having run first.
		/// </summary>
		protected ISize labelBounds;
		/// <summary>
		/// Accumulated by _measure as rotated label height plus tick length plus label padding;
		/// unlike the returned size it leaves out the line width and the title.
		/// </summary>
		private double axisLabelHeight;
		private double axisSize;
		private double centerX;
		private double centerY;
		private double radius;
		private double innerRadius;
		/// <summary>
		/// Angular extent of the axis arc and of circular grid lines; starts as a full turn.
		/// </summary>
		private double sweep;
		/// <summary>
		/// Added to tick values before scaling, but only for the radial orientation, in labels,
		/// ticks and grid lines alike.
		/// </summary>
		private double radiusOffset;

		public double _axisLabelHeight
		{
			get { return axisLabelHeight; }
			set { axisLabelHeight = value; }
		}

		/// <summary>
		/// Resets every numeric field from ChartDataLoader constants except the sweep, which starts
		/// as a full turn.
		/// </summary>
		public RadialAxis(ICoordinateSystemView declarView, IAxisDefinition scaleView) : base(declarView, scaleView)
		{
			radiusOffset = ChartDataLoader.GetDoubleValue(0);
			_axisLabelHeight = ChartDataLoader.GetDoubleValue(0);
			_axisSize = ChartDataLoader.GetDoubleValue(0);
			startAngle = ChartDataLoader.GetDoubleValue(0);
			sweep = MathHelpers.TwoPi;
			innerRadius = ChartDataLoader.GetDoubleValue(0);
		}

		public double _getStartAngleDegree()
		{
			return startAngle * ChartDataLoader.GetDoubleValue(20) / MathHelper.PI;
		}

		public void _setStartAngleDegree(double value)
		{
			startAngle = value * MathHelper.PI / ChartDataLoader.GetDoubleValue(20);
		}

		/// <summary>
		/// Every layout step without an origin angle starts from this value, so changing the added
		/// term rotates the labels, ticks, grid lines and axis line together.
		/// </summary>
		public double _startAngle()
		{
			return startAngle + MathHelper.PI * ChartDataLoader.GetDoubleValue(28) / ChartDataLoader.GetDoubleValue(16);
		}

		public double? _getOriginAngle()
		{
			return originAngle;
		}

		public void _setOriginAngle(double? value)
		{
			originAngle = value;
		}

		public double? _getOriginRadius()
		{
			return originRadius;
		}

		public void _setOriginRadius(double? value)
		{
			originRadius = value;
		}

		/// <summary>
		/// An explicit reversed flag in the option wins; otherwise the result comes from a loader
		/// constant converted to bool.
		/// </summary>
		protected override bool ReadReversedOption()
		{
			if (axisDefinition._option.reversed.HasValue)
			{
				return axisDefinition._option.reversed.Value;
			}
			return ChartDataLoader.GetIntValue(0) != 0;
		}

		/// <summary>
		/// Builds a rectangle rotated by the start angle whose width grows with _radius and shrinks
		/// as _innerRadius grows, with its centre moved inward along the ray by part of that width
		/// and sideways by part of the label extent.
		/// </summary>
		public override IShape _shape()
		{
			double angle = _startAngle();
			double thickness = (ChartDataLoader.GetDoubleValue(1) - _innerRadius) * _radius;
			double extent = MeasureLabelExtent();
			double x = CenterX + MathHelper.cos(angle) * (_radius - thickness / ChartDataLoader.GetDoubleValue(16)) + MathHelper.sin(angle) * extent / ChartDataLoader.GetDoubleValue(16);
			double y = CenterY + MathHelper.sin(angle) * (_radius - thickness / ChartDataLoader.GetDoubleValue(16)) - MathHelper.cos(angle) * extent / ChartDataLoader.GetDoubleValue(16);
			return new RotatedShape(x, y, thickness, extent, angle);
		}

		/// <summary>
		/// Returns how far labels and ticks stick out across the ray: the label box projected onto
		/// the rotated direction, plus the longer of the major and minor ticks, plus the top
		/// padding or the default padding. Example: labelBounds 40 by 10 at a rotation where |sin|
		/// is 1 and |cos| is 0 gives 40; with ticks of 5 and padding 3 the result is 48.
		/// </summary>
		protected double MeasureLabelExtent()
		{
			double? correctAngle = _getCorrectAngle();
			double angle = correctAngle.Value;
			// A NaN correct angle falls back to a loader constant instead of feeding NaN into sin
			// and cos.
			double rotation = MathHelper.PI + (DoubleHelper.isNaN(angle) ? ChartDataLoader.GetDoubleValue(0) : angle * MathHelper.PI / ChartDataLoader.GetDoubleValue(20));
			double majorLength = GetTickLength(GetMajorTickMark(), GetMajorTickSize());
			double minorLength = GetTickLength(GetMinorTickMark(), GetMinorTickSize());
			PaddingOption3 padding = GetLabelStyle().padding;
			double labelPadding = padding == null ? axisDefinition._getDefaultLabelPadding() : padding.top.value;
			double labelExtent = labelBounds.width * MathHelper.abs(MathHelper.sin(rotation)) + labelBounds.height * MathHelper.abs(MathHelper.cos(rotation));
			double tickExtent = MathHelper.larger(majorLength, minorLength) + labelPadding;
			return labelExtent + tickExtent;
		}

		public double _axisSize
		{
			get { return axisSize; }
			set { axisSize = value; }
		}

		public double CenterX
		{
			get { return centerX; }
			set { centerX = value; }
		}

		public double CenterY
		{
			get { return centerY; }
			set { centerY = value; }
		}

		public double _innerRadius
		{
			get { return innerRadius; }
			set { innerRadius = value; }
		}

		public double _radius
		{
			get { return radius; }
			set { radius = value; }
		}

		public double _sweep
		{
			get { return sweep; }
			set { sweep = value; }
		}

		protected override IAxisTitleView CreateTitleView()
		{
			return new AxisTitleView(this);
		}

		/// <summary>
		/// Labels on the radial orientation get RadialLabelView; every other orientation gets a
		/// plain AxisTickLabel with no extra argument.
		/// </summary>
		protected override TickLabelView CreateTickLabel(string text, double tick, AggregateValue value, List<AggregateValue> values)
		{
			if ((int)GetOrientation() == ChartDataLoader.GetIntValue(0))
			{
				return new RadialLabelView(this, text, tick, value, values);
			}
			return new AxisTickLabel(this, text, tick, value, values, null);
		}

		public double _getRadiusOffset()
		{
			return radiusOffset;
		}

		public void _setRadiusOffset(double value)
		{
			radiusOffset = value;
		}

		/// <summary>
		/// Hides labels in up to three passes. The first keeps the earliest visible label and hides
		/// each following label for as long as their rotated rectangles intersect it, stopping at
		/// the first null or non-intersecting one. For example, if B overlaps A but C does not, B
		/// is hidden and C is then compared against the labels after it.
		/// </summary>
		protected void PlaceLabels(IRenderState state)
		{
			List<IAxisLabelView> labels = _labelViews();
			int count = labels.Count;
			for (int index = ChartDataLoader.GetIntValue(0); index < count; index += ChartDataLoader.GetIntValue(1))
			{
				IAxisLabelView label = ArrayExtensions.Get(labels, index);
				if (label != null && label._isVisible())
				{
					for (int next = index + ChartDataLoader.GetIntValue(1); next < count; next += ChartDataLoader.GetIntValue(1))
					{
						IAxisLabelView nextLabel = ArrayExtensions.Get(labels, next);
						if (nextLabel == null)
						{
							break;
						}
						if (!GeometryUtils._whetherIntersect(label._getRotatedRectangle(), nextLabel._getRotatedRectangle()))
						{
							break;
						}
						nextLabel._visible = ChartDataLoader.GetIntValue(0) != 0;
					}
				}
			}
			// Once there are enough labels, the first and last are also compared, because on an
			// axis that wraps around they can end up next to each other; on intersection the last
			// one is hidden.
			if (count >= ChartDataLoader.GetIntValue(3))
			{
				if (GeometryUtils._whetherIntersect(ArrayExtensions.Get(labels, ChartDataLoader.GetIntValue(0))._getRotatedRectangle(), ArrayExtensions.Get(labels, count - ChartDataLoader.GetIntValue(1))._getRotatedRectangle()))
				{
					ArrayExtensions.Get(labels, count - ChartDataLoader.GetIntValue(1))._visible = ChartDataLoader.GetIntValue(0) != 0;
				}
			}
			// The cross-axis pass runs only when the render state asks for overlap checking.
			if (!state._checkOverlap)
			{
				return;
			}
			state._tmpAxisLabels = new List<RotatedShape>();
			for (int index = ChartDataLoader.GetIntValue(0); index < labels.Count; index += ChartDataLoader.GetIntValue(1))
			{
				IAxisLabelView label = ArrayExtensions.Get(labels, index);
				if (label != null && label._isVisible() && label._getRotatedRectangle() != null)
				{
					// A label for which IsLabelPlaceable returns true gets its visibility set from
					// a loader flag; the rest have their rectangles queued in the temporary list.
					if (IsLabelPlaceable(state, label._getRotatedRectangle(), GetOverlappingLabels()))
					{
						label._visible = ChartDataLoader.GetIntValue(0) != 0;
					}
					else
					{
						ArrayExtensions.Push(state._tmpAxisLabels, new[] { label._getRotatedRectangle() });
					}
				}
			}
			// Queued shapes reach the shared state._axisLabels only after the loop, so the shared
			// list does not grow while this axis's labels are still being tested.
			foreach (RotatedShape shape in state._tmpAxisLabels)
			{
				ArrayExtensions.Push(state._axisLabels, new[] { shape });
			}
			state._tmpAxisLabels = new List<RotatedShape>();
		}

		/// <summary>
		/// Uses the configured stroke width only when the line is visible and the width is set, not
		/// NaN and above a loader threshold; in every other case it returns a loader default.
		/// </summary>
		public double _getAxisLineWidth()
		{
			if (IsAxisLineVisible())
			{
				double? strokeWidth = axisDefinition._option.lineStyle.strokeWidth;
				if (strokeWidth.HasValue && !DoubleHelper.isNaN(strokeWidth) && strokeWidth.Value > ChartDataLoader.GetIntValue(1))
				{
					return strokeWidth.Value;
				}
			}
			return ChartDataLoader.GetDoubleValue(0);
		}

		/// <summary>
		/// Measures in nested transforms: the outer one applies the axis style and text style, and
		/// the inner one adds the label style for the labels and ticks. Height adds up the rotated
		/// label height when labels are shown, the line width, the longer tick, the title and the
		/// padding; width is never increased. Example: an unrotated label of 30 by 12, line width
		/// 1, tick 5, no title and padding of 2 plus 2 give a height of 24 and an _axisLabelHeight
		/// of 23.
		/// </summary>
		public override IAxisSizeView _measure(IRenderSurface surface, ISize availableSize)
		{
			_scaleModel._scale._refresh();
			surface.beginTransform();
			ChartOptionConverter._applyStyleOption(surface, GetStyle());
			ChartOptionConverter._applyTextStyleOption(surface, GetTextStyle());
			surface.beginTransform();
			ChartOptionConverter._applyTextStyleOption(surface, GetLabelStyle());
			double? correctAngle = _getCorrectAngle();
			ISize size = new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
			ISize labelSize = MeasureLabelBounds(surface);
			AxisPosition? labels = _labels();
			AxisPosition hidden = (AxisPosition)ChartDataLoader.GetIntValue(0);
			if (labels != hidden)
			{
				double labelHeight = labelSize.height;
				// A rotated label takes the height of its bounding box, width times |sin| plus
				// height times |cos|; with no angle, or an angle equal to the loader constant, the
				// plain height is kept.
				if (correctAngle.HasValue && correctAngle.Value != ChartDataLoader.GetDoubleValue(0))
				{
					double rotation = correctAngle.Value * MathHelper.PI / ChartDataLoader.GetDoubleValue(20);
					labelHeight = labelSize.width * MathHelper.abs(MathHelper.sin(rotation)) + labelSize.height * MathHelper.abs(MathHelper.cos(rotation));
				}
				size.height += labelHeight;
				_axisLabelHeight = labelHeight;
			}
			else
			{
				_axisLabelHeight = ChartDataLoader.GetDoubleValue(0);
			}
			size.height += _getAxisLineWidth();
			double tickLength = MathHelper.larger(GetTickLength(GetMajorTickMark(), GetMajorTickSize()), GetTickLength(GetMinorTickMark(), GetMinorTickSize()));
			size.height += tickLength;
			_axisLabelHeight += tickLength;
			surface.restoreTransform();
			IAxisTitleView titleView = _titleView();
			if (titleView != null)
			{
				surface.beginTransform();
				ChartOptionConverter._applyTextStyleOption(surface, GetTitleStyle());
				// The title is measured under its own style in a separate transform so the label
				// style does not leak into its size.
				ISize titleSize = titleView._measure(surface, availableSize).Size;
				size.height += titleSize.height;
				surface.restoreTransform();
			}
			PaddingOption3 padding = GetLabelStyle().padding;
			// Without a padding option, the default padding scaled by a loader factor is used;
			// with one, top and bottom are summed.
			double labelPadding = padding == null ? axisDefinition._getDefaultLabelPadding() * ChartDataLoader.GetDoubleValue(16) : padding.top.value + padding.bottom.value;
			labels = _labels();
			hidden = (AxisPosition)ChartDataLoader.GetIntValue(0);
			// Padding is added only when labels are shown and something was measured, so an axis
			// with no labels gets no padding.
			if (labels != hidden && _axisLabelHeight != ChartDataLoader.GetDoubleValue(0))
			{
				size.height += labelPadding;
				_axisLabelHeight += labelPadding;
			}
			surface.restoreTransform();
			// labelBounds is kept for MeasureLabelExtent; the returned size becomes zero when
			// _position() is the enum's zero value.
			labelBounds = labelSize;
			ISize result = (int)_position() != 0 ? size : new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
			return new AxisLayoutSizes(result, null, null, null, null);
		}

		/// <summary>
		/// Repeats the label measurement of _measure under the same styles but stores nothing, so
		/// it can be called without changing layout state.
		/// </summary>
		public ISize _measureMaxLabelSize(IRenderSurface surface)
		{
			surface.beginTransform();
			ChartOptionConverter._applyStyleOption(surface, axisDefinition._option.style);
			ChartOptionConverter._applyTextStyleOption(surface, GetTextStyle());
			ChartOptionConverter._applyTextStyleOption(surface, GetLabelStyle());
			ISize size = MeasureLabelBounds(surface);
			surface.restoreTransform();
			return size;
		}

		/// <summary>
		/// Order matters here. The four tick and grid collections are truncated because later steps
		/// only append to them, and a repeated layout would otherwise pile up duplicates. The scale
		/// is refreshed before any tick list is read, and labels are laid out before PlaceLabels so
		/// that their rotated rectangles exist when it runs.
		/// </summary>
		protected override void OnBeforeLayout(IRenderSurface surface, IRectangle rect, IRenderState state)
		{
			SetRectangle(rect);
			IAxisTitleView titleView = _titleView();
			if (titleView != null)
			{
				// Resets the title's visibility on every layout, which undoes any hiding from a
				// previous pass.
				titleView._visible = ChartDataLoader.GetIntValue(1) != 0;
			}
			ArrayExtensions.setLength(_majorGridLineViews(), ChartDataLoader.GetDoubleValue(0));
			ArrayExtensions.setLength(_minorGridLineViews(), ChartDataLoader.GetDoubleValue(0));
			ArrayExtensions.setLength(GetMajorTickViews(), ChartDataLoader.GetDoubleValue(0));
			ArrayExtensions.setLength(GetMinorTickViews(), ChartDataLoader.GetDoubleValue(0));
			_scaleModel._scale._refresh();
			LayoutMajorTickLabels(surface, rect, state);
			LayoutTicks(surface, rect, state);
			LayoutGridLines(surface, rect, state);
			LayoutTitle(surface, rect, state);
			// PlaceLabels is skipped for one value of the overlapping-labels option, which leaves
			// every label visible.
			if ((int)GetOverlappingLabels() != ChartDataLoader.GetIntValue(1))
			{
				PlaceLabels(state);
			}
		}

		/// <summary>
		/// Places each major tick label. On a radial axis the label sits at the scaled distance
		/// along the ray and is pushed sideways past the tick, padding, line width and half its
		/// rotated extent. On an arc axis it sits on a circle around the centre and is then
		/// anchored by the corner that lies closest to the centre.
		/// </summary>
		protected void LayoutMajorTickLabels(IRenderSurface surface, IRectangle rect, IRenderState state)
		{
			surface.beginTransform();
			ChartOptionConverter._applyTextStyleOption(surface, GetTextStyle());
			ChartOptionConverter._applyTextStyleOption(surface, GetLabelStyle());
			List<TickLabelView> tickLabels = _majorTickLabelViews();
			double angle = _startAngle();
			if (_getOriginAngle().HasValue)
			{
				angle = _getOriginAngle().Value;
			}
			double labelAngle = _getCorrectAngle().Value;
			bool inside = (int)_position() == ChartDataLoader.GetIntValue(1);
			double majorLength = GetTickLength(GetMajorTickMark(), GetMajorTickSize());
			double minorLength = GetTickLength(GetMinorTickMark(), GetMinorTickSize());
			double tickLength = MathHelper.larger(majorLength, minorLength);
			PaddingOption3 padding = GetLabelStyle().padding;
			double lineWidth = _getAxisLineWidth();
			bool isRadial = (int)GetOrientation() == ChartDataLoader.GetIntValue(0);
			// Labels inside the axis start at the full radius; others start at the inner fraction
			// of it. An origin radius overrides both, and the line width is then added or
			// subtracted, with the result clamped at a loader minimum.
			double baseRadius = inside ? _radius : _innerRadius * _radius;
			if (_getOriginRadius().HasValue)
			{
				baseRadius = _getOriginRadius().Value;
			}
			double labelRadius = inside ? baseRadius + lineWidth : baseRadius - lineWidth;
			if (labelRadius < ChartDataLoader.GetDoubleValue(0))
			{
				labelRadius = ChartDataLoader.GetDoubleValue(0);
			}
			foreach (TickLabelView label in tickLabels)
			{
				ISize labelSize = label._measure(surface, null).Size;
				AxisPosition? labels = _labels();
				// Labels that are turned off are still positioned, but with a zero size.
				if (labels == (AxisPosition)ChartDataLoader.GetIntValue(0))
				{
					labelSize.width = ChartDataLoader.GetDoubleValue(0);
					labelSize.height = ChartDataLoader.GetDoubleValue(0);
				}
				double? tick = label.Tick;
				if (isRadial)
				{
					// A null tick or a NaN scaled position hides the label instead of laying it
					// out.
					double? position = tick.HasValue ? _scaleModel._value(tick.Value + _getRadiusOffset()) : null;
					if (!position.HasValue || DoubleHelper.isNaN(position))
					{
						label._visible = ChartDataLoader.GetIntValue(0) != 0;
						continue;
					}
					double pointX = MathHelper.cos(angle) * position.Value + CenterX;
					double pointY = MathHelper.sin(angle) * position.Value + CenterY;
					double labelPadding = padding == null ? axisDefinition._getDefaultLabelPadding() : padding.top.value;
					double rotation = MathHelper.PI + (DoubleHelper.isNaN(labelAngle) ? ChartDataLoader.GetDoubleValue(0) : MathHelpers._degreeToRadian(labelAngle));
					double halfExtent = labelSize.width / ChartDataLoader.GetDoubleValue(16) * MathHelper.abs(MathHelper.sin(rotation)) + labelSize.height / ChartDataLoader.GetDoubleValue(16) * MathHelper.abs(MathHelper.cos(rotation));
					// The sign puts the label on one side of the ray for inside positions and on
					// the other side otherwise, and the same distance is applied to both
					// coordinates.
					double x = pointX + MathHelper.sin(angle) * (tickLength + labelPadding + halfExtent + lineWidth) * (inside ? ChartDataLoader.GetIntValue(1) : -1);
					double y = pointY - MathHelper.cos(angle) * (tickLength + labelPadding + halfExtent + lineWidth) * (inside ? ChartDataLoader.GetIntValue(1) : -1);
					// The text angle follows the ray direction plus the configured label angle, or
					// a loader default when that angle is NaN, so the text turns with the axis.
					double textAngle = MathHelpers._radianToDegree(angle) + (DoubleHelper.isNaN(labelAngle) ? ChartDataLoader.GetDoubleValue(91) : labelAngle);
					label._setRotatedRectangle(new RotatedShape(x, y, labelSize.width, labelSize.height, MathHelpers._degreeToRadian(textAngle)));
					Point2D location = new Point2D(x, y);
					label._setTextAngle(textAngle);
					label._setTextLocation(location);
					// The layout rectangle is centred on the computed point, with width and height
					// taken from the measured label.
					label._layout(surface, new Rectangle(x - labelSize.width / ChartDataLoader.GetDoubleValue(16), y - labelSize.height / ChartDataLoader.GetDoubleValue(16), labelSize.width, labelSize.height), state);
				}
				else
				{
					TickContext context = new TickContext();
					context.Owner = this;
					context.Value = _scaleModel._value(tick);
					if (!context.Value.HasValue || DoubleHelper.isNaN(context.Value))
					{
						label._visible = ChartDataLoader.GetIntValue(0) != 0;
						continue;
					}
					double labelPadding = padding == null ? axisDefinition._getDefaultLabelPadding() : padding.bottom.value;
					// Inside labels move outward from labelRadius by the tick length plus the
					// bottom padding; the next branch moves outside labels inward by the same
					// amount.
					double x = CenterX + MathHelper.cos(context.Value) * (labelRadius + tickLength + labelPadding);
					double y = CenterY + MathHelper.sin(context.Value) * (labelRadius + tickLength + labelPadding);
					if (!inside)
					{
						x = CenterX + MathHelper.cos(context.Value) * (labelRadius - tickLength - labelPadding);
						y = CenterY + MathHelper.sin(context.Value) * (labelRadius - tickLength - labelPadding);
					}
					RotatedShape shape = new RotatedShape(x, y, labelSize.width, labelSize.height, labelAngle * MathHelper.PI / ChartDataLoader.GetDoubleValue(20));
					List<IPoint> corners = new List<IPoint> { shape.leftTop, shape.rightTop, shape.rightBottom, shape.leftBottom };
					// Each corner of the rotated box is mapped through TickContext.MapTick along
					// the tick direction, and its distance from the centre is measured.
					List<double> distances = ArrayExtensions.Map(ArrayExtensions.Map(corners, new Func<IPoint, IPoint>(context.MapTick)), new Func<IPoint, double>(GetDistanceFromCenter));
					double nearest = MathHelper.min(ArrayExtensions.toArray(distances));
					// When two corners tie for nearest, the label edge faces the centre squarely,
					// and the anchor becomes the midpoint of that edge; otherwise the single
					// nearest corner is used.
					double first = ArrayExtensions.indexOf(distances, nearest);
					double last = ArrayExtensions.lastIndexOf(distances, nearest);
					double anchorX = first == last ? ArrayExtensions.Get(corners, first).X : (ArrayExtensions.Get(corners, first).X + ArrayExtensions.Get(corners, last).X) / ChartDataLoader.GetDoubleValue(16);
					double anchorY = first == last ? ArrayExtensions.Get(corners, first).Y : (ArrayExtensions.Get(corners, first).Y + ArrayExtensions.Get(corners, last).Y) / ChartDataLoader.GetDoubleValue(16);
					// Inside labels are reflected away from the anchor, while outside labels move
					// onto it. Example: with x at 100 and the anchor at 94, inside gives 106 and
					// outside gives 94.
					if (inside)
					{
						x += x - anchorX;
						y += y - anchorY;
					}
					else
					{
						x -= x - anchorX;
						y -= y - anchorY;
					}
					label._setRotatedRectangle(new RotatedShape(x, y, labelSize.width, labelSize.height, labelAngle * MathHelper.PI / ChartDataLoader.GetDoubleValue(20)));
					Point2D location = new Point2D(x, y);
					label._setTextAngle(labelAngle);
					label._setTextLocation(location);
					label._layout(surface, new Rectangle(x - labelSize.width / ChartDataLoader.GetDoubleValue(16), y - labelSize.height / ChartDataLoader.GetDoubleValue(16), labelSize.width, labelSize.height), state);
				}
			}
			surface.restoreTransform();
		}

		protected void LayoutTicks(IRenderSurface surface, IRectangle rect, IRenderState state)
		{
			CreateMajorTickLines();
			CreateMinorTickLines();
		}

		/// <summary>
		/// Builds one tick view per major tick; values that scale to null or NaN are dropped, as
		/// are geometries or views that come back null.
		/// </summary>
		protected void CreateMajorTickLines()
		{
			bool inside = (int)_position() == ChartDataLoader.GetIntValue(1);
			double angle = GetLabelStartAngle();
			bool isRadial = (int)GetOrientation() == ChartDataLoader.GetIntValue(0);
			double tickSize = GetMajorTickSize();
			double tickLength = GetTickLength(GetMajorTickMark(), GetMajorTickSize());
			double lineOffset = GetTickLength(GetMajorTickMark());
			double labelRadius = GetLabelRadius(lineOffset);
			List<double> ticks = _scaleModel._scale._getMajorTicks();
			double offset = _getRadiusOffset();
			double axisRadius = _radius;
			double cx = CenterX;
			double cy = CenterY;
			foreach (double tick in ticks)
			{
				// The radius offset shifts ticks only on the radial orientation, matching how
				// labels and grid lines are placed.
				double? value = _scaleModel._value(tick + (isRadial ? offset : ChartDataLoader.GetDoubleValue(0)));
				if (value.HasValue && !DoubleHelper.isNaN(value))
				{
					AxisLabelView2 line = CreateTickLine(isRadial, value.Value, cx, cy, axisRadius, angle, tickSize, tickLength, lineOffset, labelRadius, inside);
					if (line != null)
					{
						ITickRotateLine view = CreateTickLine(tick, line);
						if (view != null)
						{
							ArrayExtensions.Push(GetMajorTickViews(), new[] { view });
						}
					}
				}
			}
		}

		/// <summary>
		/// Same as the major pass, with minor sizes and marks.
		/// </summary>
		protected virtual void CreateMinorTickLines()
		{
			bool inside = (int)_position() == ChartDataLoader.GetIntValue(1);
			double angle = GetLabelStartAngle();
			bool isRadial = (int)GetOrientation() == ChartDataLoader.GetIntValue(0);
			double tickSize = GetMinorTickSize();
			double tickLength = GetTickLength(GetMinorTickMark(), GetMinorTickSize());
			double lineOffset = GetTickLength(GetMinorTickMark());
			double labelRadius = GetLabelRadius(lineOffset);
			List<double> majorTicks = _scaleModel._scale._getMajorTicks();
			List<double> minorTicks = _scaleModel._scale._getMinorTicks();
			double offset = _getRadiusOffset();
			double axisRadius = _radius;
			double cx = CenterX;
			double cy = CenterY;
			foreach (double tick in minorTicks)
			{
				// The indexOf test against the major list filters out minor ticks that are also
				// major ticks, so they are not drawn twice; it compares doubles exactly.
				if (ArrayExtensions.indexOf(majorTicks, tick) < ChartDataLoader.GetIntValue(0))
				{
					double? value = _scaleModel._value(tick + (isRadial ? offset : ChartDataLoader.GetDoubleValue(0)));
					if (value.HasValue && !DoubleHelper.isNaN(value))
					{
						AxisLabelView2 line = CreateTickLine(isRadial, value.Value, cx, cy, axisRadius, angle, tickSize, tickLength, lineOffset, labelRadius, inside);
						if (line != null)
						{
							ITickRotateLine view = CreateTickLine(tick, line);
							if (view != null)
							{
								ArrayExtensions.Push(GetMinorTickViews(), new[] { view });
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the geometry for one tick. On a radial axis it checks the scaled distance
		/// against loader tolerances, dropping ticks too far below zero or past the radius, and
		/// offsets the tick sideways by lineOffset. On an arc axis it places the tick at
		/// labelRadius along the tick angle.
		/// </summary>
		private AxisLabelView2 CreateTickLine(bool isRadial, double value, double cx, double cy, double axisRadius, double angle, double tickSize, double tickLength, double lineOffset, double labelRadius, bool inside)
		{
			if (isRadial)
			{
				if (value < ChartDataLoader.GetDoubleValue(0) && MathHelper.abs(value) > ChartDataLoader.GetDoubleValue(52))
				{
					return null;
				}
				if (value - axisRadius > ChartDataLoader.GetDoubleValue(52))
				{
					return null;
				}
				double x = MathHelper.cos(angle) * value + cx + MathHelper.sin(angle) * lineOffset * (inside ? ChartDataLoader.GetIntValue(1) : -1);
				double y = MathHelper.sin(angle) * value + cy - MathHelper.cos(angle) * lineOffset * (inside ? ChartDataLoader.GetIntValue(1) : -1);
				// Inside and outside differ only in which of the two length arguments carries the
				// tick length, which flips the side the tick extends to.
				if (inside)
				{
					return new AxisLabelView2(x, y, tickSize - tickLength, tickLength, angle);
				}
				return new AxisLabelView2(x, y, tickLength, tickSize - tickLength, angle);
			}
			double tickAngle = value;
			double pointX = cx + MathHelper.cos(tickAngle) * labelRadius;
			double pointY = cy + MathHelper.sin(tickAngle) * labelRadius;
			if (inside)
			{
				// The arc tick is rotated from the tick angle by a fixed fraction of PI so that it
				// lies across the circle.
				return new AxisLabelView2(pointX, pointY, tickLength, tickSize - tickLength, tickAngle - MathHelper.PI / ChartDataLoader.GetDoubleValue(16));
			}
			return new AxisLabelView2(pointX, pointY, tickSize - tickLength, tickLength, tickAngle - MathHelper.PI / ChartDataLoader.GetDoubleValue(16));
		}

		/// <summary>
		/// Uses the same base-radius rule as label layout, then adds the offset for inside
		/// positions and subtracts it otherwise.
		/// </summary>
		protected double GetLabelRadius(double offset)
		{
			bool inside = (int)_position() == ChartDataLoader.GetIntValue(1);
			double baseRadius = inside ? _radius : _innerRadius * _radius;
			if (_getOriginRadius().HasValue)
			{
				baseRadius = _getOriginRadius().Value;
			}
			if (inside)
			{
				return baseRadius + offset;
			}
			return baseRadius - offset;
		}

		/// <summary>
		/// Starts from the axis line width, then divides it by a loader constant for one tick-mark
		/// kind or zeroes it for another; every other kind keeps the full width.
		/// </summary>
		protected double GetTickLength(TickMark tickMark)
		{
			double length = _getAxisLineWidth();
			if ((int)tickMark == ChartDataLoader.GetIntValue(14))
			{
				length /= ChartDataLoader.GetDoubleValue(16);
			}
			else if ((int)tickMark == ChartDataLoader.GetIntValue(3))
			{
				length = ChartDataLoader.GetDoubleValue(0);
			}
			return length;
		}

		/// <summary>
		/// The same start-or-origin angle choice that the label and grid builders make inline.
		/// </summary>
		protected double GetLabelStartAngle()
		{
			double angle = _startAngle();
			if (_getOriginAngle().HasValue)
			{
				angle = _getOriginAngle().Value;
			}
			return angle;
		}

		protected void LayoutGridLines(IRenderSurface surface, IRectangle rect, IRenderState state)
		{
			BuildMajorGridLines();
			BuildMinorGridLines();
		}

		/// <summary>
		/// Builds major grid lines only when HasMajorGrid() is true. The radial orientation
		/// produces circles around the centre at each tick distance, spanning the sweep from the
		/// axis angle. The arc orientation produces spokes from the inner radius out to the full
		/// radius along each tick angle.
		/// </summary>
		protected virtual void BuildMajorGridLines()
		{
			double angle = _startAngle();
			if (_getOriginAngle().HasValue)
			{
				angle = _getOriginAngle().Value;
			}
			bool isRadial = (int)GetOrientation() == ChartDataLoader.GetIntValue(0);
			if (HasMajorGrid())
			{
				List<double> ticks = _scaleModel._scale._getMajorTicks();
				double offset = _getRadiusOffset();
				double axisRadius = _radius;
				double inner = _innerRadius;
				double cx = CenterX;
				double cy = CenterY;
				double sweepAngle = _sweep;
				foreach (double tick in ticks)
				{
					double? value = _scaleModel._value(tick + (isRadial ? offset : ChartDataLoader.GetDoubleValue(0)));
					if (value.HasValue && !DoubleHelper.isNaN(value))
					{
						if (isRadial)
						{
							double distance = value.Value;
							// Applies the same loader tolerances as CreateTickLine, so a tick
							// whose mark is dropped also gets no grid circle.
							if ((!(distance < ChartDataLoader.GetDoubleValue(0)) || !(MathHelper.abs(distance) > ChartDataLoader.GetDoubleValue(52))) && !(distance - axisRadius > ChartDataLoader.GetDoubleValue(52)))
							{
								double x = MathHelper.cos(angle) * distance + cx;
								double y = MathHelper.sin(angle) * distance + cy;
								// The circle radius is recomputed from the point's offset from the
								// centre rather than taken directly from the distance.
								double gridRadius = MathHelper.sqrt(MathHelper.pow(x - cx, ChartDataLoader.GetIntValue(3)) + MathHelper.pow(y - cy, ChartDataLoader.GetIntValue(3)));
								// A NaN sweep falls back to a loader multiple of PI so the circle
								// is still drawn.
								double gridSweep = DoubleHelper.isNaN(sweepAngle) ? ChartDataLoader.GetDoubleValue(16) * MathHelper.PI : sweepAngle;
								IGridLineView gridLine = new CircularGridline(this, tick, ChartDataLoader.GetIntValue(1) != 0, new Point2D(cx, cy), gridRadius, angle, gridSweep);
								ArrayExtensions.Push(_majorGridLineViews(), new[] { gridLine });
							}
						}
						else
						{
							double spokeAngle = value.Value;
							// The spoke end points use -sin and +cos of the angle shifted by a
							// fraction of PI, which together with that shift gives a direction
							// along the tick angle; the start point is scaled by the inner
							// fraction.
							double endX = cx - MathHelper.sin(spokeAngle - MathHelper.PI / ChartDataLoader.GetDoubleValue(16)) * axisRadius;
							double endY = cy + MathHelper.cos(spokeAngle - MathHelper.PI / ChartDataLoader.GetDoubleValue(16)) * axisRadius;
							double startX = cx - MathHelper.sin(spokeAngle - MathHelper.PI / ChartDataLoader.GetDoubleValue(16)) * inner * axisRadius;
							double startY = cy + MathHelper.cos(spokeAngle - MathHelper.PI / ChartDataLoader.GetDoubleValue(16)) * inner * axisRadius;
							double lineAngle = spokeAngle - MathHelper.PI / ChartDataLoader.GetDoubleValue(16);
							IGridLineView gridLine = new SpokeGridline(this, tick, ChartDataLoader.GetIntValue(1) != 0, new Point2D(startX, startY), new Point2D(endX, endY), lineAngle);
							ArrayExtensions.Push(_majorGridLineViews(), new[] { gridLine });
						}
					}
				}
			}
		}

		/// <summary>
		/// Mirrors BuildMajorGridLines for minor ticks, skipping any tick that is also major and
		/// passing the opposite loader flag to each grid line.
		/// </summary>
		protected virtual void BuildMinorGridLines()
		{
			double angle = _startAngle();
			if (_getOriginAngle().HasValue)
			{
				angle = _getOriginAngle().Value;
			}
			bool isRadial = (int)GetOrientation() == ChartDataLoader.GetIntValue(0);
			if (HasMinorGrid())
			{
				List<double> majorTicks = _scaleModel._scale._getMajorTicks();
				List<double> minorTicks = _scaleModel._scale._getMinorTicks();
				double offset = _getRadiusOffset();
				double axisRadius = _radius;
				double inner = _innerRadius;
				double cx = CenterX;
				double cy = CenterY;
				double sweepAngle = _sweep;
				foreach (double tick in minorTicks)
				{
					if (ArrayExtensions.indexOf(majorTicks, tick) < ChartDataLoader.GetIntValue(0))
					{
						double? value = _scaleModel._value(tick + (isRadial ? offset : ChartDataLoader.GetDoubleValue(0)));
						if (value.HasValue && !DoubleHelper.isNaN(value))
						{
							if (isRadial)
							{
								double distance = value.Value;
								if ((!(distance < ChartDataLoader.GetDoubleValue(0)) || !(MathHelper.abs(distance) > ChartDataLoader.GetDoubleValue(52))) && !(distance - axisRadius > ChartDataLoader.GetDoubleValue(52)))
								{
									double x = MathHelper.cos(angle) * distance + cx;
									double y = MathHelper.sin(angle) * distance + cy;
									double gridRadius = MathHelper.sqrt(MathHelper.pow(x - cx, ChartDataLoader.GetIntValue(3)) + MathHelper.pow(y - cy, ChartDataLoader.GetIntValue(3)));
									double gridSweep = DoubleHelper.isNaN(sweepAngle) ? ChartDataLoader.GetDoubleValue(16) * MathHelper.PI : sweepAngle;
									IGridLineView gridLine = new CircularGridline(this, tick, ChartDataLoader.GetIntValue(0) != 0, new Point2D(cx, cy), gridRadius, angle, gridSweep);
									ArrayExtensions.Push(_minorGridLineViews(), new[] { gridLine });
								}
							}
							else
							{
								double spokeAngle = value.Value;
								double endX = cx - MathHelper.sin(spokeAngle - MathHelper.PI / ChartDataLoader.GetDoubleValue(16)) * axisRadius;
								double endY = cy + MathHelper.cos(spokeAngle - MathHelper.PI / ChartDataLoader.GetDoubleValue(16)) * axisRadius;
								double startX = cx - MathHelper.sin(spokeAngle - MathHelper.PI / ChartDataLoader.GetDoubleValue(16)) * inner * axisRadius;
								double startY = cy + MathHelper.cos(spokeAngle - MathHelper.PI / ChartDataLoader.GetDoubleValue(16)) * inner * axisRadius;
								double lineAngle = spokeAngle - MathHelper.PI / ChartDataLoader.GetDoubleValue(16);
								IGridLineView gridLine = new SpokeGridline(this, tick, ChartDataLoader.GetIntValue(0) != 0, new Point2D(startX, startY), new Point2D(endX, endY), lineAngle);
								ArrayExtensions.Push(_minorGridLineViews(), new[] { gridLine });
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Lays the title into the rectangle stored by SetRectangle in OnBeforeLayout, so it must
		/// run after that call.
		/// </summary>
		protected void LayoutTitle(IRenderSurface surface, IRectangle rect, IRenderState state)
		{
			IAxisTitleView titleView = _titleView();
			if (titleView != null)
			{
				titleView._layout(surface, _rectangle(), state);
			}
		}

		/// <summary>
		/// Collects the rotated rectangles of visible labels, plus the title's rectangle on
		/// orientation zero, for overlap checks elsewhere; an axis at the zero position returns an
		/// empty list.
		/// </summary>
		public override List<RotatedShape> _getLayoutShapes(bool includeHidden)
		{
			List<RotatedShape> shapes = new List<RotatedShape>();
			if ((int)_position() != 0)
			{
				foreach (IAxisLabelView label in _labelViews())
				{
					if (label._isVisible())
					{
						ArrayExtensions.Push(shapes, new[] { label._getRotatedRectangle() });
					}
				}
				IAxisTitleView titleView = _titleView();
				if ((int)GetOrientation() == 0 && titleView != null)
				{
					ArrayExtensions.Push(shapes, new[] { titleView._rotatedRectangle() });
				}
			}
			return shapes;
		}

		/// <summary>
		/// Formats every scale tick with the default label builder and keeps the largest width and
		/// the largest height separately, so the result can combine two different labels. Example:
		/// "100" at 24 by 10 and "5" at 8 by 12 give 24 by 12. Null text is skipped, and an empty
		/// scale returns the initial size.
		/// </summary>
		protected ISize MeasureLabelBounds(IRenderSurface surface)
		{
			surface.beginTransform();
			ChartOptionConverter._applyTextStyleOption(surface, GetTextStyle());
			ChartOptionConverter._applyTextStyleOption(surface, GetLabelStyle());
			ISize maxSize = new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
			foreach (double tick in _scaleModel._scale.ticks())
			{
				AggregateValue itemValue = _itemValue(tick);
				string text = AxisLabelBuilder.defaultAxisLabelBuilder().buildLabel(this, stringFormatter, itemValue, axisModel._getLabelKeys(tick));
				if (text != null)
				{
					ISize textSize = surface.measureSingleLineString(text);
					if (maxSize.width < textSize.width)
					{
						maxSize.width = textSize.width;
					}
					if (maxSize.height < textSize.height)
					{
						maxSize.height = textSize.height;
					}
				}
			}
			surface.restoreTransform();
			return maxSize;
		}

		/// <summary>
		/// For a nonzero slope, intersects the line through the origin with the given slope and a
		/// line through the point whose slope comes from a loader constant divided by that slope; a
		/// zero slope returns the point unchanged. Both coordinates are then rounded with _toFixed.
		/// </summary>
		private IPoint ProjectPoint(IPoint point, double slope, double originX, double originY)
		{
			IPoint result = new Point2D(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
			if (slope != ChartDataLoader.GetDoubleValue(0))
			{
				result.X = (slope * originX + point.X / slope + point.Y - originY) / (ChartDataLoader.GetDoubleValue(1) / slope + slope);
				result.Y = ChartDataLoader.GetDoubleValue(26) / slope * (result.X - point.X) + point.Y;
			}
			else
			{
				result.X = point.X;
				result.Y = point.Y;
			}
			result.X = MathHelpers._toFixed(result.X, ChartDataLoader.GetDoubleValue(40), ChartDataLoader.GetIntValue(0) != 0);
			result.Y = MathHelpers._toFixed(result.Y, ChartDataLoader.GetDoubleValue(40), ChartDataLoader.GetIntValue(0) != 0);
			return result;
		}

		/// <summary>
		/// Euclidean distance, rounded with _toFixed so that corners at nearly equal distances
		/// compare as ties in the anchor search.
		/// </summary>
		private double GetDistance(IPoint point, double originX, double originY)
		{
			return MathHelpers._toFixed(MathHelper.sqrt((point.X - originX) * (point.X - originX) + (point.Y - originY) * (point.Y - originY)), ChartDataLoader.GetDoubleValue(16), ChartDataLoader.GetIntValue(0) != 0);
		}

		/// <summary>
		/// Grid lines are drawn first so that ticks, the axis line, labels and the title paint over
		/// them.
		/// </summary>
		protected override void RenderBody(IRenderSurface surface, IRenderState state)
		{
			RenderGridLines(surface, state);
			RenderTickMarks(surface, state);
			RenderAxisLine(surface, state);
			RenderLabels(surface, state);
			RenderTitle(surface, state);
		}

		/// <summary>
		/// Skipped during label-only rendering, when the line is hidden, or at the zero position.
		/// Orientation zero draws a straight segment from the inner radius to the outer radius;
		/// other orientations draw an arc whose radius depends on the position value, is clamped
		/// and can be overridden by the origin radius.
		/// </summary>
		protected override void RenderAxisLine(IRenderSurface surface, IRenderState state)
		{
			if (state._renderLabel || !IsAxisLineVisible() || (int)_position() == 0)
			{
				return;
			}
			double angle = _startAngle();
			surface.beginTransform();
			ChartOptionConverter._applyTextStyleOption(surface, GetTitleStyle());
			double lineWidth = _getAxisLineWidth();
			bool inside = (int)_position() == ChartDataLoader.GetIntValue(1);
			if ((int)GetOrientation() == 0)
			{
				if (_getOriginAngle().HasValue)
				{
					angle = _getOriginAngle().Value;
				}
				// The segment is shifted sideways by part of the line width toward the inside or
				// outside, so the stroke sits next to the ray instead of straddling it.
				double outerX = CenterX + (inside ? ChartDataLoader.GetIntValue(1) : -1) * MathHelper.sin(angle) * lineWidth / ChartDataLoader.GetDoubleValue(16) + MathHelper.cos(angle) * _radius;
				double outerY = CenterY - (inside ? ChartDataLoader.GetIntValue(1) : -1) * MathHelper.cos(angle) * lineWidth / ChartDataLoader.GetDoubleValue(16) + MathHelper.sin(angle) * _radius;
				double innerX = CenterX + (inside ? ChartDataLoader.GetIntValue(1) : -1) * MathHelper.sin(angle) * lineWidth / ChartDataLoader.GetDoubleValue(16) + MathHelper.cos(angle) * _innerRadius * _radius;
				double innerY = CenterY - (inside ? ChartDataLoader.GetIntValue(1) : -1) * MathHelper.cos(angle) * lineWidth / ChartDataLoader.GetDoubleValue(16) + MathHelper.sin(angle) * _innerRadius * _radius;
				surface.beginTransform();
				StyleBuilder._clearStyle(surface);
				StyleBuilder._applyStyle(surface, GetAxisLineStyle());
				ApplyAxisLineStyle(surface);
				ChartOptionConverter._applyLineStyleFromStyleOption(surface, GetLineStyle());
				surface.drawLine(innerX, innerY, outerX, outerY, null, null);
				surface.restoreTransform();
			}
			else
			{
				double arcRadius = (int)_position() == ChartDataLoader.GetIntValue(3) ? _radius * _innerRadius - lineWidth / ChartDataLoader.GetDoubleValue(16) : _radius + lineWidth / ChartDataLoader.GetDoubleValue(16);
				if (arcRadius < ChartDataLoader.GetDoubleValue(0))
				{
					arcRadius = ChartDataLoader.GetDoubleValue(0);
				}
				if (_getOriginRadius().HasValue)
				{
					arcRadius = _getOriginRadius().Value + lineWidth / ChartDataLoader.GetDoubleValue(16);
				}
				surface.beginTransform();
				// The current fill is saved, replaced with no colour so the donut draws only its
				// outline, and restored afterwards.
				IColor fill = surface.fill;
				StyleBuilder._clearStyle(surface);
				StyleBuilder._applyStyle(surface, GetAxisLineStyle());
				ApplyAxisLineStyle(surface);
				ChartOptionConverter._applyLineStyleFromStyleOption(surface, GetLineStyle());
				StyleBuilder._applyFill(surface, ChartColor.None());
				// A mirrored axis scales the sweep by a loader factor and, when not going forward,
				// starts the arc that far before the angle so it extends the other way.
				if (_isMirror())
				{
					if (_getIsForwardDirection().GetValueOrDefault())
					{
						surface.drawDonut(CenterX, CenterY, arcRadius, arcRadius, angle, _sweep * ChartDataLoader.GetDoubleValue(29), null, null);
					}
					else
					{
						surface.drawDonut(CenterX, CenterY, arcRadius, arcRadius, angle - _sweep * ChartDataLoader.GetDoubleValue(29), _sweep * ChartDataLoader.GetDoubleValue(29), null, null);
					}
				}
				else
				{
					surface.drawDonut(CenterX, CenterY, arcRadius, arcRadius, angle, _sweep, null, null);
				}
				StyleBuilder._applyFill(surface, fill);
				surface.restoreTransform();
			}
			surface.restoreTransform();
		}

		/// <summary>
		/// Estimates how many labels fit along a length: the label's height when vertical or width
		/// otherwise, or the matching side of its rotated bounding box when an angle is set. A
		/// non-positive or NaN extent or length returns a loader constant, because the negated
		/// comparisons also catch NaN. Otherwise it divides the length by the extent plus a fixed
		/// gap, floors the result and never returns less than a loader minimum.
		/// </summary>
		public double _getAnnoNumber(bool vertical, double length, ISize labelSize)
		{
			double extent = vertical ? labelSize.height : labelSize.width;
			double available = length;
			double? correctAngle = _getCorrectAngle();
			if (correctAngle.HasValue && correctAngle.Value != ChartDataLoader.GetDoubleValue(0))
			{
				double rotation = correctAngle.Value * MathHelper.PI / ChartDataLoader.GetDoubleValue(20);
				double width = labelSize.width;
				double height = labelSize.height;
				extent = vertical
					? width * MathHelper.abs(MathHelper.sin(rotation)) + height * MathHelper.abs(MathHelper.cos(rotation))
					: width * MathHelper.abs(MathHelper.cos(rotation)) + height * MathHelper.abs(MathHelper.sin(rotation));
			}
			if (!(extent > ChartDataLoader.GetDoubleValue(0)) || !(available > ChartDataLoader.GetDoubleValue(0)))
			{
				return ChartDataLoader.GetDoubleValue(36);
			}
			double count = MathHelper.floor(available / (extent + ChartDataLoader.GetDoubleValue(55)));
			if (count <= ChartDataLoader.GetDoubleValue(0))
			{
				count = ChartDataLoader.GetDoubleValue(1);
			}
			return count;
		}

		/// <summary>
		/// Passed as a delegate when anchoring arc labels, so its distances come back rounded.
		/// </summary>
		private double GetDistanceFromCenter(IPoint point)
		{
			return GetDistance(point, CenterX, CenterY);
		}

		/// <summary>
		/// Carries one tick's scaled angle into MapTick, because the delegate given to
		/// ArrayExtensions.Map takes only a point.
		/// </summary>
		private sealed class TickContext
		{
			public double? Value;
			public RadialAxis Owner;

			/// <summary>
			/// Wraps the angle into one turn, takes its tangent rounded with _toFixed as the slope,
			/// and projects the point onto the line through the owner's centre with that slope.
			/// </summary>
			internal IPoint MapTick(IPoint point)
			{
				double? angle = Value;
				double fullCircle = MathHelpers.TwoPi;
				double? wrapped = null;
				if (angle.HasValue)
				{
					wrapped = angle.GetValueOrDefault() % fullCircle;
				}
				return Owner.ProjectPoint(point, MathHelpers._toFixed(MathHelper.tan(wrapped), ChartDataLoader.GetDoubleValue(16), ChartDataLoader.GetIntValue(0) != 0), Owner.CenterX, Owner.CenterY);
			}
		}
	}
}
