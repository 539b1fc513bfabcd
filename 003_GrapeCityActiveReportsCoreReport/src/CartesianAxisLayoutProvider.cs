/*
 * Computes where a Cartesian chart's plot rectangle and its axes go inside the given bounds, and
 * leaves the axes and plots laid out at that position. CreateCoordinateSystem drives the work in
 * stages. It measures everything once, shrinks the plot until the measured content fits, shifts it
 * until the content lies inside the bounds, and then grows it into the space that is left. It then
 * caps the space given to the axes and lays everything out one last time. Each measuring pass goes
 * through MeasureAll, which sets axis ranges and tick counts, arranges every axis, and returns
 * bounding rectangles. The passes pass data to one another through fields of the shared
 * IRenderState, which some steps set around a call and clear afterwards.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;
using DimensionType = GrapeCity.DataVisualization.Options.ValueOptionType;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal partial class CartesianAxisLayoutProvider : CoordinateSystemLayoutBase<ICartesianAxisTraversal>
	{
		/// <summary>
		/// Every "did it change" test in the layout loops uses this shared comparer. Its tolerance
		/// is a loaded constant, so differences smaller than that tolerance count as equal.
		/// </summary>
		public static readonly IValueEquality<IRectangle> _rectanglePixelRoundEqualityComparer =
			new RectangleComparer(ChartDataLoader.GetDoubleValue(29));

		/// <summary>
		/// Accepts a view only if it is both a Cartesian coordinate system and an axis traversal
		/// and its definition type matches a resource string. In every other case it returns null,
		/// so the base class skips that view.
		/// </summary>
		protected override ICartesianAxisTraversal FilterView(ICoordinateSystemView view)
		{
			if (view is ICartesianCoordinateSystem && view is ICartesianAxisTraversal &&
			    view._getDefinition()._getType() == TextResources.DecodeText("", 63052))
			{
				return view as ICartesianAxisTraversal;
			}

			return null;
		}

		/// <summary>
		/// Runs the shrink, shift and expand phases in that order, each one starting from the
		/// rectangle the phase before it settled on. Each step calls MeasureAll again, and every
		/// call re-lays the axes, so only the last call decides what is drawn. state._checkOverlap
		/// is true for the whole run and is reset before the method returns.
		/// </summary>
		protected override IPlotRects CreateCoordinateSystem(ICartesianAxisTraversal traversal, IRenderSurface surface,
			IRenderState state, IRectangle bounds)
		{
			// When the traversal can scroll, the plot works in a virtual area whose width and
			// height are divided by the view sizes. For example, a 600-wide bounds with a
			// horizontal view size of 0.5 gives a 1200-wide area.
			var plotBounds = traversal._canScroll()
				? ScaleRectangle(bounds, traversal._horizontalViewSize, traversal._verticalViewSize)
				: bounds;

			var plotRect = plotBounds.clone();
			// Plot shapes such as data labels count toward the measured size only when the
			// traversal cannot scroll. Later fallbacks may switch this off.
			var withPlotLayout = !traversal._canScroll();

			var initialResults = MeasureInitially(surface, bounds, state, traversal, plotRect, withPlotLayout);
			// Element 0 is the union of the axes, the plot rectangle and the plot shapes. Element
			// 1 leaves out the plot shapes and is kept for the fallback below.
			var measured = ArrayExtensions.Get(initialResults, 0);
			var axesMeasured = ArrayExtensions.Get(initialResults, 1);

			state._checkOverlap = true;
			var targetSize = plotBounds.Size;
			IRectangle fittedRect = null;

			// shrink the plot until everything fits into the available size
			while (fittedRect == null)
			{
				// ShrinkToFit and ApplyInnerMinSize change their arguments in place, so they get a
				// clone and plotRect stays available for the comparison below.
				var shrunk = ShrinkToFit(plotRect.clone(), measured, plotBounds);
				shrunk = ApplyInnerMinSize(shrunk, bounds, traversal);

				// When shrinking stops changing the rectangle, the loop makes one more try without
				// plot shapes: it restarts from the full plot bounds and uses the axes-only
				// measurement. If that try also stalls, the loop exits and fittedRect stays null.
				if (_rectanglePixelRoundEqualityComparer._equalsWith(shrunk, plotRect))
				{
					if (!withPlotLayout)
					{
						break;
					}

					withPlotLayout = false;
					plotRect = plotBounds.clone();
					measured = axesMeasured;
					continue;
				}

				// If the plot shapes alone would squeeze the plot to nothing, the loop falls back
				// to the axes-only measurement instead of collapsing.
				if ((shrunk.width <= 0 || shrunk.height <= 0) && withPlotLayout)
				{
					withPlotLayout = false;
					plotRect = plotBounds.clone();
					measured = axesMeasured;
					continue;
				}

				plotRect = shrunk;
				measured = ArrayExtensions.Get(
					MeasureAll(surface, bounds, state, traversal, plotRect, withPlotLayout, true), 0);

				// If the plot has collapsed, the loop stops. fittedRect stays null, so the shift
				// and expand phases are skipped.
				if (plotRect.width <= 0 || plotRect.height <= 0)
				{
					break;
				}

				if (IsSizeFitting(measured.Size, targetSize))
				{
					fittedRect = plotRect;
				}
			}

			// shift the plot until the measured bounds lie inside the plot bounds
			IRectangle settledRect = null;
			if (fittedRect != null)
			{
				// If the measured content already fills the plot bounds exactly, no shift is
				// needed.
				if (_rectanglePixelRoundEqualityComparer._equalsWith(measured, plotBounds))
				{
					settledRect = fittedRect;
				}
				else
				{
					plotRect = fittedRect;
					while (settledRect == null)
					{
						// Each step moves the plot without resizing it. The loop ends when a shift
						// changes nothing, or when the remeasured content lies within plotBounds.
						var shifted = ShiftToFit(plotRect.clone(), measured, plotBounds);
						if (_rectanglePixelRoundEqualityComparer._equalsWith(shifted, plotRect))
						{
							settledRect = plotRect;
							break;
						}

						plotRect = shifted;
						measured = ArrayExtensions.Get(
							MeasureAll(surface, bounds, state, traversal, plotRect, withPlotLayout, false), 0);

						if (IsWithin(measured, plotBounds))
						{
							settledRect = plotRect;
						}
					}
				}
			}

			// This replaces the inflated rectangle that MeasureInitially stored, so later passes
			// see the real plot bounds.
			state._innerPlotAreaRect = plotBounds;

			// expand the plot step by step into the space that is left
			if (settledRect != null)
			{
				plotRect = settledRect;
				// The history stack holds every accepted plot rectangle. A rejected expansion pops
				// back to the last accepted one.
				var history = new List<IRectangle>();
				ArrayExtensions.Push(history, new[] {plotRect});
				var factor = 1d;
				var lastMeasured = measured;

				// The expansion is bounded three ways: it stops when the content fills the bounds,
				// when the history reaches a loaded count, or when the step factor falls below a
				// loaded floor.
				while (!_rectanglePixelRoundEqualityComparer._equalsWith(measured, plotBounds)
				       && history.Count < ChartDataLoader.GetIntValue(6)
				       && factor > ChartDataLoader.GetDoubleValue(70))
				{
					var expanded = ExpandByFactor(plotRect.clone(), measured, plotBounds, factor);
					if (IsSameRectangle(expanded, plotRect))
					{
						break;
					}

					plotRect = expanded;
					ArrayExtensions.Push(history, new[] {plotRect.clone()});

					measured = ArrayExtensions.Get(
						MeasureAll(surface, bounds, state, traversal, plotRect, withPlotLayout, false), 0);

					// An expansion is kept only if the new measurement still covers the previous
					// one and stays inside the bounds. Otherwise the loop reverts to the last
					// accepted rectangle and divides the factor by a loaded constant, so the next
					// try takes a smaller step.
					if (Contains(measured, lastMeasured) && IsWithin(measured, plotBounds))
					{
						lastMeasured = measured;
						continue;
					}

					ArrayExtensions.Pop(history);
					plotRect = ArrayExtensions.Get(history, history.Count - 1);
					measured = lastMeasured;
					factor /= ChartDataLoader.GetDoubleValue(16);
				}
			}

			// AdjustForAxes can reset the plot to a minimum share, or to zero width or height,
			// when the axes take too much space. After that it enforces the inner minimum size
			// again.
			plotRect = AdjustForAxes(plotRect, measured, bounds, traversal);

			IRectangle viewRect;
			var marginRect = state._plotsMarginRectangle;

			if (traversal._canScroll())
			{
				// The view rectangle is the bounds reduced by how far the plot moved and shrank
				// inside the virtual area. For example, if the plot's left edge moved 30 and its
				// width shrank by 50, the view gets Left + 30 and width − 50.
				var scrollRect = bounds.clone();
				scrollRect.Left += Math.Abs(plotBounds.Left - plotRect.Left);
				scrollRect.Top += Math.Abs(plotBounds.Top - plotRect.Top);
				scrollRect.width -= Math.Abs(plotBounds.width - plotRect.width);
				scrollRect.height -= Math.Abs(plotBounds.height - plotRect.height);

				if (marginRect != null)
				{
					ClampRect(scrollRect, marginRect);
				}

				var scaledRect = ScaleRectangle(scrollRect, traversal._horizontalViewSize, traversal._verticalViewSize);
				// The final pass gives the axes the visible scrollRect as their area, while the
				// plot scales use the scaled virtual rectangle. Plot shapes are laid out in this
				// pass.
				MeasureAll(surface, bounds, state, traversal, scaledRect, true, false, scrollRect);
				viewRect = scrollRect;
			}
			else
			{
				if (marginRect != null)
				{
					ClampRect(plotRect, marginRect);
				}

				// In the non-scroll case the final pass lays out the plots regardless of the
				// fallback chosen earlier.
				MeasureAll(surface, bounds, state, traversal, plotRect, true, false);
				viewRect = plotRect;
			}

			state._checkOverlap = false;

			return new PlotCoordinateSystem(plotRect, viewRect);
		}

		/// <summary>
		/// The range is given bottom first, then top. A true setRange goes through _setRange, and
		/// false goes through _internalSetRange, matching MeasureAll's autoTickNumber flag.
		/// </summary>
		protected void ApplyVerticalAxisRange(IAxisLabelMeasure axis, IRectangle rect, bool setRange)
		{
			if (setRange)
			{
				axis._scaleModel._setRange(new List<double> {rect.bottom, rect.Top});
				return;
			}

			axis._scaleModel._internalSetRange(new List<double> {rect.bottom, rect.Top});
		}

		/// <summary>
		/// The horizontal range runs from the left edge to the right edge of the rectangle, and it
		/// uses the same _setRange or _internalSetRange switch as the vertical one.
		/// </summary>
		protected virtual void ApplyHorizontalAxisRange(IAxisLabelMeasure axis, IRectangle rect, bool setRange)
		{
			if (setRange)
			{
				axis._scaleModel._setRange(new List<double> {rect.Left, rect.right});
				return;
			}

			axis._scaleModel._internalSetRange(new List<double> {rect.Left, rect.right});
		}

		/// <summary>
		/// MeasureAll calls this method for each horizontal axis view and stacks the axes above or
		/// below the axis area. The top and bottom edges grow as axes are added, and the method
		/// returns axesRect with those new edges. It makes up to _getLayoutCount() attempts. After
		/// an attempt whose labels overlap, it changes the auto angle and lays out again, and only
		/// the last or non-overlapping attempt adds to the edges.
		/// </summary>
		protected virtual IRectangle ArrangeVerticalAxisViews(IAxisLabelMeasure axis, IRenderSurface surface,
			IRectangle bounds, IRenderState state, IRectangle axesRect, IRectangle plotRect, IRectangle axisArea,
			IAxisLabelMeasure crossAxis)
		{
			var top = axesRect.Top;
			var bottom = axesRect.bottom;
			var layoutCount = axis._getLayoutCount();
			var size = new RegionSize(plotRect.width, bounds.height);

			for (var index = 0; index < layoutCount; index++)
			{
				var measured = MeasureHorizontalAxisHeight(axis, size, surface);
				var height = ArrayExtensions.Get(measured, 0);
				var otherSideHeight = ArrayExtensions.Get(measured, 1);

				var origin = axis._getAcutalOrigin();
				var viewPosition = axis.getViewPosition();
				var labelPosition = axis.getLabelPosition();
				var hasOtherSide = axis._hasOtherSide();
				var axisTop = top;

				// Without an origin, a bottom axis is placed at the current bottom edge and a top
				// axis just above the current top. Any other position gives a 1-pixel band.
				if (!origin.HasValue)
				{
					if (viewPosition == Position.Bottom)
					{
						axisTop = bottom;
					}
					else if (viewPosition == Position.Top)
					{
						axisTop = top - height;
					}
					else
					{
						height = 1;
					}
				}
				else if (crossAxis != null)
				{
					// With an origin, the axis is placed at the pixel where the origin value falls
					// on the cross axis's scale. If that value is missing or NaN, it falls back to
					// the edge.
					var originValue = crossAxis._scaleModel._value(origin);
					var isValid = originValue.HasValue && !double.IsNaN(originValue.Value);

					if (viewPosition == Position.Bottom)
					{
						axisTop = isValid ? originValue.Value : bottom;
					}
					else if (viewPosition == Position.Top)
					{
						axisTop = isValid ? originValue.Value - height : top - height;
					}
					else
					{
						height = 1;
					}
				}

				axis._autoOverflow = axis._autoChangeOverflow();

				var axisRect = new Rectangle(plotRect.Left, axisTop, plotRect.width, height);
				// The content rectangle and _otherSideRect are visible to the axis only during its
				// _layout call, and they are cleared right after.
				state._lineCartesianCoordinateSystemContent =
					new Rectangle(plotRect.Left, plotRect.Top, plotRect.width, axisArea.height);

				if (hasOtherSide)
				{
					var otherSideTop = top;
					if (labelPosition == Position.Top)
					{
						otherSideTop = top - otherSideHeight;
					}
					else if (labelPosition == Position.Bottom)
					{
						otherSideTop = bottom;
					}

					state._otherSideRect = new Rectangle(plotRect.Left, otherSideTop, plotRect.width, otherSideHeight);
					axis._layout(surface, axisRect, state);
					state._otherSideRect = null;
				}
				else
				{
					axis._layout(surface, axisRect, state);
				}

				state._lineCartesianCoordinateSystemContent = null;

				// When the labels overlap and attempts remain, the loop continues before the edges
				// grow, so a rejected attempt takes no space.
				if (index != layoutCount - 1 && axis._isLabelViewsOverlapped())
				{
					axis._autoAngle = axis._autoChangeAngle();
					continue;
				}

				if (!origin.HasValue)
				{
					if (viewPosition == Position.Bottom)
					{
						bottom += height;
					}
					else if (viewPosition == Position.Top)
					{
						top -= height;
					}
				}
				else if (crossAxis != null)
				{
					// An axis at an origin adds only the part that sticks out past the plot. For
					// example, with value 300, height 40 and plotRect.bottom 320, bottom grows by
					// max(0, 300 + 40 − 320) = 20.
					var originValue = crossAxis._scaleModel._value(origin);
					var value = originValue.HasValue && !double.IsNaN(originValue.Value) ? originValue.Value : 0;

					if (viewPosition == Position.Bottom)
					{
						bottom += Math.Max(0, value + height - plotRect.bottom);
					}
					else if (viewPosition == Position.Top)
					{
						top -= Math.Max(0, plotRect.Top - (value - height));
					}
				}

				if (hasOtherSide)
				{
					if (labelPosition == Position.Bottom)
					{
						bottom += otherSideHeight;
					}
					else if (labelPosition == Position.Top)
					{
						top -= otherSideHeight;
					}
				}

				break;
			}

			axesRect.Top = top;
			axesRect.height = bottom - top;

			return axesRect;
		}

		/// <summary>
		/// MeasureAll calls this method for each vertical axis view and stacks the axes to the left
		/// or right of the axis area in a single layout pass. It places each axis the same way as
		/// above: at the running edges, or at the pixel of the cross axis's origin value.
		/// </summary>
		protected virtual IRectangle ArrangeHorizontalAxisViews(IAxisLabelMeasure axis, IRenderSurface surface,
			IRectangle bounds, IRenderState state, IRectangle axesRect, IRectangle plotRect, IRectangle axisArea,
			IAxisLabelMeasure crossAxis)
		{
			var left = axesRect.Left;
			var right = axesRect.right;
			var size = new RegionSize(bounds.width, plotRect.height);

			var measured = MeasureVerticalAxisWidth(axis, size, surface);
			var width = ArrayExtensions.Get(measured, 0);
			var otherSideWidth = ArrayExtensions.Get(measured, 1);

			var origin = axis._getAcutalOrigin();
			var viewPosition = axis.getViewPosition();
			var labelPosition = axis.getLabelPosition();
			var hasOtherSide = axis._hasOtherSide();
			var axisLeft = left;

			if (!origin.HasValue)
			{
				if (viewPosition == Position.Left)
				{
					axisLeft = left - width;
				}
				else if (viewPosition == Position.Right)
				{
					axisLeft = right;
				}
				else
				{
					width = 1;
				}
			}
			else if (crossAxis != null)
			{
				var originValue = crossAxis._scaleModel._value(origin);
				var isValid = originValue.HasValue && !double.IsNaN(originValue.Value);

				if (viewPosition == Position.Left)
				{
					axisLeft = isValid ? originValue.Value - width : left;
				}
				else if (viewPosition == Position.Right)
				{
					axisLeft = isValid ? originValue.Value : right;
				}
				else
				{
					width = 1;
				}
			}

			var axisRect = new Rectangle(axisLeft, plotRect.Top, plotRect.height, width);
			state._lineCartesianCoordinateSystemContent =
				new Rectangle(plotRect.Left, plotRect.Top, axisArea.width, plotRect.height);

			if (hasOtherSide)
			{
				var otherSideLeft = left;
				if (labelPosition == Position.Left)
				{
					otherSideLeft = left - otherSideWidth;
				}
				else if (labelPosition == Position.Right)
				{
					otherSideLeft = right;
				}

				state._otherSideRect = new Rectangle(otherSideLeft, plotRect.Top, plotRect.height, otherSideWidth);
				axis._layout(surface, axisRect, state);
				state._otherSideRect = null;
			}
			else
			{
				axis._layout(surface, axisRect, state);
			}

			state._lineCartesianCoordinateSystemContent = null;

			if (!origin.HasValue)
			{
				if (viewPosition == Position.Left)
				{
					left -= width;
				}
				else if (viewPosition == Position.Right)
				{
					right += width;
				}
			}
			else if (crossAxis != null)
			{
				var originValue = crossAxis._scaleModel._value(origin);
				var value = originValue.HasValue && !double.IsNaN(originValue.Value) ? originValue.Value : 0;

				if (viewPosition == Position.Left)
				{
					// A left axis at an origin counts only the part that reaches past
					// plotRect.Left. For example, with value 120, width 30 and plotRect.Left 80,
					// left grows by max(0, 120 − 30 − 80) = 10.
					left += Math.Max(0, value - width - plotRect.Left);
				}
				else if (viewPosition == Position.Right)
				{
					right += Math.Max(0, value + width - plotRect.right);
				}
			}

			if (hasOtherSide)
			{
				if (labelPosition == Position.Right)
				{
					right += otherSideWidth;
				}
				else if (labelPosition == Position.Left)
				{
					left -= otherSideWidth;
				}
			}

			axesRect.Left = left;
			axesRect.width = right - left;

			return axesRect;
		}

		/// <summary>
		/// Returns [axis height, other-side height]. The first value is capped at the suggested
		/// height, replaced by a forced height if one is set, and then capped by the forced
		/// maximum.
		/// </summary>
		private List<double> MeasureHorizontalAxisHeight(IAxisLabelMeasure axis, ISize size, IRenderSurface surface)
		{
			var height = 0d;
			var otherSideHeight = 0d;
			var width = size.width;
			var bottomLimit = 0d;
			var topLimit = 0d;

			// When no forced height or forced maximum is set, the axis may use only a loaded
			// fraction of the available height. Otherwise it may use all of it.
			var isAuto = true;
			var forced = axis._getForceHeight(size.height);
			if (forced.HasValue || axis._getForceMaxHeight(size.height).HasValue)
			{
				isAuto = false;
			}

			var suggested = axis._getSuggestHeight(size.height);
			var viewPosition = axis.getViewPosition();
			var maxLength = size.height * (isAuto ? ChartDataLoader.GetDoubleValue(35) : 1);

			if (viewPosition == Position.Bottom)
			{
				bottomLimit = Math.Min(maxLength, suggested);
			}
			else if (viewPosition == Position.Top)
			{
				topLimit = Math.Min(maxLength, suggested);
			}
			else
			{
				suggested = Math.Min(maxLength, suggested);
			}

			ISize constraint;
			// A Near axis is measured against bottomLimit and a Far axis against topLimit. Each
			// limit stays 0 unless the view position is on the matching side.
			if (axis.position == AxisPosition.Near)
			{
				constraint = new RegionSize(width, bottomLimit);
			}
			else if (axis.position == AxisPosition.Far)
			{
				constraint = new RegionSize(width, topLimit);
			}
			else
			{
				constraint = new RegionSize(width, Math.Min(maxLength, suggested));
			}

			var measureResult = axis._measure(surface, constraint);

			if (axis._hasOtherSide())
			{
				height = measureResult._linesSize.height > suggested ? suggested : measureResult._linesSize.height;
				otherSideHeight = measureResult._lablesSize.height;
			}
			else
			{
				height = measureResult._size.height > suggested ? suggested : measureResult._size.height;
			}

			var forceHeight = axis._getForceHeight(size.height);
			if (forceHeight.HasValue)
			{
				height = forceHeight.Value;
			}

			var forceMaxHeight = axis._getForceMaxHeight(size.height);
			if (forceMaxHeight.HasValue && height > forceMaxHeight.Value)
			{
				height = forceMaxHeight.Value;
			}

			return new List<double> {height, otherSideHeight};
		}

		/// <summary>
		/// Returns [axis width, other-side width] in the same way. The suggested width bounds the
		/// measurement, then a forced width or forced maximum overrides it.
		/// </summary>
		private List<double> MeasureVerticalAxisWidth(IAxisLabelMeasure axis, ISize size, IRenderSurface surface)
		{
			var width = 0d;
			var otherSideWidth = 0d;

			var suggested = axis._getSuggestWidth(size.width);
			var measureResult = axis._measure(surface, new RegionSize(suggested, size.height));

			if (axis._hasOtherSide())
			{
				width = measureResult._linesSize.height > suggested ? suggested : measureResult._linesSize.height;
				otherSideWidth = measureResult._lablesSize.height;
			}
			else
			{
				width = measureResult._size.height > suggested ? suggested : measureResult._size.height;
			}

			var forceWidth = axis._getForceWidth(size.width);
			if (forceWidth.HasValue)
			{
				width = forceWidth.Value;
			}

			var forceMaxWidth = axis._getForceMaxWidth(size.width);
			if (forceMaxWidth.HasValue && width > forceMaxWidth.Value)
			{
				width = forceMaxWidth.Value;
			}

			return new List<double> {width, otherSideWidth};
		}

		/// <summary>
		/// Sets a tick count so that labels of the measured maximum height, plus a loaded gap, fit
		/// along the axis length. For example, length 300 with label height plus gap of 30 gives
		/// 10.
		/// </summary>
		private void AutoSetVerticalAxisTickNumber(IAxisLabelMeasure axis, ISize size, IRenderSurface surface)
		{
			var length = size.height;

			var scale = axis._scaleModel._scale;
			var majorUnit = scale._getMajorUnit();
			// Nothing is set when the major unit is NaN, or when the major unit would already give
			// more ticks than a loaded limit. For example, range 0 to 100 with unit 10 gives
			// ceil(100 / 10) + 1 = 11 ticks.
			var skip = double.IsNaN(majorUnit);

			var constraint = new RegionSize(axis._getSuggestWidth(size.width), length);
			var labelSize = axis._measureMaxLabelSize(surface, constraint);

			if (!skip && Math.Ceiling((scale.niceMax() - scale.niceMin()) / majorUnit) + 1 >
			    ChartDataLoader.GetDoubleValue(25))
			{
				skip = true;
			}

			if (skip)
			{
				return;
			}

			// A zero, negative or NaN length sets the tick count to 1 and avoids dividing by a
			// meaningless length.
			if (!(length > 0))
			{
				axis._scaleModel._setTickNumber(1d);
				return;
			}

			var count = length / (labelSize.height + ChartDataLoader.GetDoubleValue(55));
			axis._scaleModel._setTickNumber(count < 1 ? 1 : count);
		}

		/// <summary>
		/// Same as above, but for the horizontal-axis views, using label widths along the plot
		/// width. The measurement constraint is built the same way MeasureHorizontalAxisHeight
		/// builds it.
		/// </summary>
		private void AutoSetHorizontalAxisTickNumber(IAxisLabelMeasure axis, ISize size, IRenderSurface surface)
		{
			var length = size.width;
			var bottomLimit = 0d;
			var topLimit = 0d;

			var isAuto = true;
			var forced = axis._getForceHeight(size.height);
			if (forced.HasValue || axis._getForceMaxHeight(size.height).HasValue)
			{
				isAuto = false;
			}

			var suggested = axis._getSuggestHeight(size.height);
			var viewPosition = axis.getViewPosition();
			var maxLength = size.height * (isAuto ? ChartDataLoader.GetDoubleValue(35) : 1);

			if (viewPosition == Position.Bottom)
			{
				bottomLimit = Math.Min(maxLength, suggested);
			}
			else if (viewPosition == Position.Top)
			{
				topLimit = Math.Min(maxLength, suggested);
			}
			else
			{
				suggested = Math.Min(maxLength, suggested);
			}

			ISize constraint;
			if (axis.position == AxisPosition.Near)
			{
				constraint = new RegionSize(length, bottomLimit);
			}
			else if (axis.position == AxisPosition.Far)
			{
				constraint = new RegionSize(length, topLimit);
			}
			else
			{
				constraint = new RegionSize(length, Math.Min(maxLength, suggested));
			}

			var labelSize = axis._measureMaxLabelSize(surface, constraint);

			var scale = axis._scaleModel._scale;
			var majorUnit = scale._getMajorUnit();
			var skip = double.IsNaN(majorUnit);

			if (!skip && Math.Ceiling((scale.niceMax() - scale.niceMin()) / majorUnit) + 1 >
			    ChartDataLoader.GetDoubleValue(25))
			{
				skip = true;
			}

			if (skip)
			{
				return;
			}

			if (!(length > 0))
			{
				axis._scaleModel._setTickNumber(1d);
				return;
			}

			var count = length / (labelSize.width + ChartDataLoader.GetDoubleValue(55));
			axis._scaleModel._setTickNumber(count < 1 ? 1 : count);
		}

		/// <summary>
		/// Each Cartesian plot view initialises its axis scale. MeasureAll calls this after the
		/// axis ranges are set.
		/// </summary>
		private void InitAxesScale(IPlotListView plotList, IRenderSurface surface)
		{
			var plotViews = plotList._getPlotViews();
			for (var i = 0; i < plotViews.Length; i++)
			{
				if (plotViews[i] is ICartesianPlotView plotView)
				{
					plotView._initAxisScale(surface);
				}
			}
		}

		/// <summary>
		/// Applies the plot rectangle as the pixel range of every axis, and recomputes the tick
		/// counts only when autoTickNumber is true.
		/// </summary>
		private void LayoutAxesScale(ICartesianAxisTraversal traversal, IRectangle bounds, IRectangle plotRect,
			IRenderSurface surface, bool autoTickNumber)
		{
			var verticalConstraint = new RegionSize(bounds.width, plotRect.height);
			foreach (var view in traversal._getVerticalAxisViews())
			{
				var axis = (IAxisLabelMeasure) view;
				ApplyVerticalAxisRange(axis, plotRect, autoTickNumber);
				if (autoTickNumber)
				{
					AutoSetVerticalAxisTickNumber(axis, verticalConstraint, surface);
				}
			}

			var horizontalConstraint = new RegionSize(plotRect.width, bounds.height);
			foreach (var view in traversal._getHorizontalAxisViews())
			{
				var axis = (IAxisLabelMeasure) view;
				ApplyHorizontalAxisRange(axis, plotRect, autoTickNumber);
				if (autoTickNumber)
				{
					AutoSetHorizontalAxisTickNumber(axis, horizontalConstraint, surface);
				}
			}
		}

		/// <summary>
		/// Lays out the whole plot list and gathers the rotated shapes of every Cartesian plot so
		/// they can count toward the measured bounds.
		/// </summary>
		private List<RotatedShape> LayoutPlotViews(IRenderSurface surface, IRectangle bounds, IRenderState state,
			IPlotListView plotList)
		{
			var shapes = new List<RotatedShape>();

			plotList._layout(surface, bounds, state);
			var plotViews = plotList._getPlotViews();

			for (var i = 0; i < plotViews.Length; i++)
			{
				if (plotViews[i] is ICartesianPlotView plotView)
				{
					ArrayExtensions.Push(shapes, ArrayExtensions.toArray<RotatedShape>(plotView._getLayoutShapes()));
				}
			}

			return shapes;
		}

		private List<IRectangle> MeasureInitially(IRenderSurface surface, IRectangle bounds, IRenderState state,
			ICartesianAxisTraversal traversal, IRectangle plotRect, bool withPlotLayout)
		{
			// Stores the plot rectangle inflated by a loaded amount. CreateCoordinateSystem
			// overwrites it after the shift phase.
			state._innerPlotAreaRect = RectangleUtil._inflateRectangle(plotRect,
				ChartDataLoader.GetDoubleValue(76), ChartDataLoader.GetDoubleValue(76));

			foreach (var axis in traversal._getHorizontalAxisViews())
			{
				// Clears each horizontal-axis view's auto angle and overflow, so the first pass of
				// the angle retries starts from defaults.
				axis._autoAngle = null;
				axis._autoOverflow = null;
			}

			return MeasureAll(surface, bounds, state, traversal, plotRect, withPlotLayout, true);
		}

		/// <summary>
		/// Runs one full measuring pass and returns [everything including plot shapes, axes plus
		/// plot rectangle]. Both results are clipped by LimitAxesSpace. The vertical-axis views are
		/// arranged before the horizontal-axis views, and each takes the first axis of the other
		/// group as its cross axis.
		/// </summary>
		private List<IRectangle> MeasureAll(IRenderSurface surface, IRectangle bounds, IRenderState state,
			ICartesianAxisTraversal traversal, IRectangle plotRect, bool withPlotLayout, bool autoTickNumber,
			IRectangle axisArea = null)
		{
			// Each pass starts with a new label list, so labels from earlier passes are not
			// counted again.
			state._axisLabels = new List<RotatedShape>();
			if (axisArea == null)
			{
				axisArea = plotRect;
			}

			LayoutAxesScale(traversal, bounds, plotRect, surface, autoTickNumber);
			InitAxesScale(traversal._getPlotListView(), surface);

			var horizontalAxes = ArrayExtensions.asArray<IAxisLabelMeasure>(traversal._getHorizontalAxisViews());
			var verticalAxes = ArrayExtensions.asArray<IAxisLabelMeasure>(traversal._getVerticalAxisViews());

			var axesRect = axisArea.clone();
			foreach (var axis in verticalAxes)
			{
				axesRect = ArrangeHorizontalAxisViews(axis, surface, bounds, state, axesRect, plotRect, axisArea,
					ArrayExtensions.Get(horizontalAxes, 0));
			}

			axesRect = axisArea.clone();
			foreach (var axis in horizontalAxes)
			{
				axesRect = ArrangeVerticalAxisViews(axis, surface, bounds, state, axesRect, plotRect, axisArea,
					ArrayExtensions.Get(verticalAxes, 0));
			}

			var plotShapes = withPlotLayout
				? LayoutPlotViews(surface, bounds, state, traversal._getPlotListView())
				: new List<RotatedShape>();

			var verticalBounds = MeasureVerticalAxesBounds(verticalAxes, bounds.width, plotRect);
			var horizontalBounds = MeasureHorizontalAxesBounds(horizontalAxes, bounds.height, plotRect);
			var axesBounds = Union(verticalBounds, horizontalBounds);
			var shapesBounds = GetShapesBounds(plotShapes);
			var withAxes = Union(axesBounds, plotRect.clone());
			// When there are no plot shapes, Union returns withAxes itself, so total and withAxes
			// can be the same object. LimitAxesSpace then runs on it twice, and the second run
			// finds nothing left to trim.
			var total = Union(shapesBounds, withAxes);

			total = LimitAxesSpace(bounds, total, plotRect, horizontalAxes, verticalAxes);
			withAxes = LimitAxesSpace(bounds, withAxes, plotRect, horizontalAxes, verticalAxes);

			return new List<IRectangle> {total, withAxes};
		}

		/// <summary>
		/// Trims rect in place on each side where it extends past plotRect by more than the
		/// suggested widths or heights of that side's axes allow. Each of those sums is capped at a
		/// loaded fraction of the bounds, or at the full bounds when any axis has a forced size.
		/// For example, with plotRect.Left 100, rect.Left 20 and a limit of 50, the overflow is 80,
		/// so rect.Left becomes 50 and the width drops by 30.
		/// </summary>
		private IRectangle LimitAxesSpace(IRectangle bounds, IRectangle rect, IRectangle plotRect,
			List<IAxisLabelMeasure> horizontalAxes, List<IAxisLabelMeasure> verticalAxes)
		{
			double? leftWidth = null;
			double? rightWidth = null;
			var isAutoWidth = true;

			foreach (var axis in verticalAxes)
			{
				var forced = axis._getForceWidth(bounds.width);
				if (forced.HasValue || axis._getForceMaxWidth(bounds.width).HasValue)
				{
					isAutoWidth = false;
				}

				var suggested = axis._getSuggestWidth(bounds.width);
				var viewPosition = axis.getViewPosition();

				if (viewPosition == Position.Left)
				{
					leftWidth = (leftWidth ?? 0) + suggested;
				}
				else if (viewPosition == Position.Right)
				{
					rightWidth = (rightWidth ?? 0) + suggested;
				}
			}

			var maxWidth = bounds.width * (isAutoWidth ? ChartDataLoader.GetDoubleValue(35) : 1);

			if (leftWidth.HasValue)
			{
				var limit = Math.Min(maxWidth, leftWidth.Value);
				var overflow = plotRect.Left - rect.Left;
				if (overflow > limit)
				{
					rect.Left += overflow - limit;
					rect.width -= overflow - limit;
				}
			}

			if (rightWidth.HasValue)
			{
				var limit = Math.Min(maxWidth, rightWidth.Value);
				var overflow = rect.right - plotRect.right;
				if (overflow > limit)
				{
					rect.width -= overflow - limit;
				}
			}

			double? bottomHeight = null;
			double? topHeight = null;
			var isAutoHeight = true;

			foreach (var axis in horizontalAxes)
			{
				var forced = axis._getForceHeight(bounds.height);
				if (forced.HasValue || axis._getForceMaxHeight(bounds.height).HasValue)
				{
					isAutoHeight = false;
				}

				var suggested = axis._getSuggestHeight(bounds.height);
				var viewPosition = axis.getViewPosition();

				if (viewPosition == Position.Bottom)
				{
					bottomHeight = (bottomHeight ?? 0) + suggested;
				}
				else if (viewPosition == Position.Top)
				{
					topHeight = (topHeight ?? 0) + suggested;
				}
			}

			var maxHeight = bounds.height * (isAutoHeight ? ChartDataLoader.GetDoubleValue(35) : 1);

			if (bottomHeight.HasValue)
			{
				var limit = Math.Min(maxHeight, bottomHeight.Value);
				var overflow = rect.bottom - plotRect.bottom;
				if (overflow > limit)
				{
					rect.height -= overflow - limit;
				}
			}

			if (topHeight.HasValue)
			{
				var limit = Math.Min(maxHeight, topHeight.Value);
				var overflow = plotRect.Top - rect.Top;
				if (overflow > limit)
				{
					rect.Top += overflow - limit;
					rect.height -= overflow - limit;
				}
			}

			return rect;
		}

		/// <summary>
		/// Returns the drawn extent of one vertical-axis view, or null for an axis positioned None.
		/// Without an other side, the shapes' bounds are joined with the axis rectangle cut back to
		/// the shapes on its outer side, so the union can grow only toward the plot.
		/// </summary>
		private IRectangle MeasureVerticalAxisBounds(IAxisLabelMeasure axis, double length)
		{
			var position = axis._getDefinition()._option.position;
			if (position.HasValue && position.Value == AxisPosition.None)
			{
				return null;
			}

			if (axis._hasOtherSide())
			{
				var lineBounds = GetShapesBounds(axis._getLayoutLineShapes());
				AlignVerticalAxisBounds(lineBounds, axis, length);
				var labelBounds = GetShapesBounds(axis._getLayoutLabelShapes());
				return Union(lineBounds, labelBounds);
			}

			var shapesBounds = GetShapesBounds(axis._getLayoutShapes(true));
			if (shapesBounds != null)
			{
				var viewPosition = axis.getViewPosition();
				var axisRect = axis._rectangle().clone();

				if (viewPosition == Position.Right)
				{
					if (axisRect.right > shapesBounds.right)
					{
						axisRect.width -= axisRect.right - shapesBounds.right;
					}

					shapesBounds = Union(shapesBounds, axisRect);
				}
				else if (viewPosition == Position.Left)
				{
					if (axisRect.Left < shapesBounds.Left)
					{
						var delta = shapesBounds.Left - axisRect.Left;
						axisRect.Left += delta;
						axisRect.width -= delta;
					}

					shapesBounds = Union(shapesBounds, axisRect);
				}
			}

			AlignVerticalAxisBounds(shapesBounds, axis, length);
			return shapesBounds;
		}

		/// <summary>
		/// The same as MeasureVerticalAxisBounds, for one horizontal-axis view, using its top and
		/// bottom edges.
		/// </summary>
		private IRectangle MeasureHorizontalAxisBounds(IAxisLabelMeasure axis, double length)
		{
			var position = axis._getDefinition()._option.position;
			if (position.HasValue && position.Value == AxisPosition.None)
			{
				return null;
			}

			if (axis._hasOtherSide())
			{
				var lineBounds = GetShapesBounds(axis._getLayoutLineShapes());
				AlignHorizontalAxisBounds(lineBounds, axis, length);
				var labelBounds = GetShapesBounds(axis._getLayoutLabelShapes());
				return Union(lineBounds, labelBounds);
			}

			var shapesBounds = GetShapesBounds(axis._getLayoutShapes(true));
			if (shapesBounds != null)
			{
				var viewPosition = axis.getViewPosition();
				var axisRect = axis._rectangle().clone();

				if (viewPosition == Position.Bottom)
				{
					if (axisRect.bottom > shapesBounds.bottom)
					{
						axisRect.height -= axisRect.bottom - shapesBounds.bottom;
					}

					shapesBounds = Union(shapesBounds, axisRect);
				}
				else if (viewPosition == Position.Top)
				{
					if (axisRect.Top < shapesBounds.Top)
					{
						var delta = shapesBounds.Top - axisRect.Top;
						axisRect.Top += delta;
						axisRect.height -= delta;
					}

					shapesBounds = Union(shapesBounds, axisRect);
				}
			}

			AlignHorizontalAxisBounds(shapesBounds, axis, length);
			return shapesBounds;
		}

		/// <summary>
		/// Applies only when a forced width or forced maximum exists and the bounds are wider than
		/// the suggested width. It narrows the bounds to the suggested width. Left-positioned views
		/// with no set alignment, and views aligned right, keep their right edge. Centered views
		/// shift by the excess divided by a loaded constant.
		/// </summary>
		private void AlignVerticalAxisBounds(IRectangle rect, IAxisLabelMeasure axis, double length)
		{
			var forceWidth = axis._getForceWidth(length);
			var forceMaxWidth = axis._getForceMaxWidth(length);
			if (!forceWidth.HasValue && !forceMaxWidth.HasValue)
			{
				return;
			}

			if (rect == null)
			{
				return;
			}

			var suggested = axis._getSuggestWidth(length);
			var viewPosition = axis.getViewPosition();
			var alignment = axis._getDefinition()._option.labelAlignment;

			if (!(rect.width > suggested))
			{
				return;
			}

			if (!alignment.HasValue)
			{
				if (viewPosition == Position.Left)
				{
					rect.Left += rect.width - suggested;
				}
			}
			else if (alignment.Value == HAlign.Right)
			{
				rect.Left += rect.width - suggested;
			}
			else if (alignment.Value == HAlign.Center)
			{
				rect.Left += (rect.width - suggested) / ChartDataLoader.GetDoubleValue(16);
			}

			rect.width = suggested;
		}

		/// <summary>
		/// When a forced height or forced maximum exists, it cuts over-tall bounds to the suggested
		/// height. A top view keeps its bottom edge and a bottom view keeps its top edge.
		/// </summary>
		private void AlignHorizontalAxisBounds(IRectangle rect, IAxisLabelMeasure axis, double length)
		{
			if (rect == null)
			{
				return;
			}

			var forceHeight = axis._getForceHeight(length);
			var forceMaxHeight = axis._getForceMaxHeight(length);
			if (!forceHeight.HasValue && !forceMaxHeight.HasValue)
			{
				return;
			}

			var suggested = axis._getSuggestHeight(length);
			var viewPosition = axis.getViewPosition();

			if (viewPosition == Position.Top && rect.height > suggested)
			{
				rect.Top += rect.height - suggested;
				rect.height = suggested;
				return;
			}

			if (viewPosition == Position.Bottom && rect.height > suggested)
			{
				rect.height = suggested;
			}
		}

		/// <summary>
		/// Null-tolerant union: with one rectangle missing it returns the other, the same object
		/// and not a copy. With both missing it returns null.
		/// </summary>
		private IRectangle Union(IRectangle first, IRectangle second)
		{
			if (first != null && second != null)
			{
				return RectangleUtil._unionOfRectangles(new[] {first, second});
			}

			if (first != null)
			{
				return first;
			}

			if (second != null)
			{
				return second;
			}

			return null;
		}

		/// <summary>
		/// A size fits when each dimension is below the target or within the loaded tolerance of
		/// it. For example, with a tolerance of 1, width 400.4 fits a target of 400.
		/// </summary>
		private bool IsSizeFitting(ISize size, ISize target)
		{
			var tolerance = ChartDataLoader.GetDoubleValue(29);

			if (!(size.width < target.width) && !(Math.Abs(size.width - target.width) < tolerance))
			{
				return false;
			}

			if (size.height < target.height)
			{
				return true;
			}

			return Math.Abs(size.height - target.height) < tolerance;
		}

		/// <summary>
		/// A rectangle is within the container when its intersection with the container equals the
		/// rectangle under the pixel comparer, or when it equals the container.
		/// </summary>
		private bool IsWithin(IRectangle rect, IRectangle container)
		{
			var intersection = RectangleUtil._intersectionOfRectangle(new[] {rect, container});
			if (!_rectanglePixelRoundEqualityComparer._equalsWith(rect, intersection))
			{
				return _rectanglePixelRoundEqualityComparer._equalsWith(rect, container);
			}

			return true;
		}

		/// <summary>
		/// Strict edge test with no tolerance: the outer rectangle must reach at least as far as
		/// the inner one on all four sides.
		/// </summary>
		private bool Contains(IRectangle outer, IRectangle inner)
		{
			if (outer.width < inner.width || outer.height < inner.height)
			{
				return false;
			}

			if (outer.Left > inner.Left || outer.Top > inner.Top || outer.bottom < inner.bottom)
			{
				return false;
			}

			return !(outer.right < inner.right);
		}

		private bool IsSameRectangle(IRectangle first, IRectangle second)
		{
			var tolerance = ChartDataLoader.GetDoubleValue(29);

			return Math.Abs(second.right - first.right) < tolerance
			       && Math.Abs(second.Left - first.Left) < tolerance
			       && Math.Abs(second.Top - first.Top) < tolerance
			       && Math.Abs(second.bottom - first.bottom) < tolerance;
		}

		/// <summary>
		/// Moves each edge of rect inward by how far measured sticks out past limit on that side,
		/// without going below zero size. For example, with limit.Left 0, measured.Left −15,
		/// rect.Left 40 and width 200, the result is Left 55 and width 185.
		/// </summary>
		private IRectangle ShrinkToFit(IRectangle rect, IRectangle measured, IRectangle limit)
		{
			var deltaLeft = measured.Left - limit.Left;
			var deltaRight = measured.right - limit.right;
			var deltaTop = measured.Top - limit.Top;
			var deltaBottom = measured.bottom - limit.bottom;

			var deltaLeftAbs = Math.Abs(deltaLeft);
			if (deltaLeft < 0)
			{
				if (deltaLeftAbs < rect.width)
				{
					rect.Left += deltaLeftAbs;
					rect.width -= deltaLeftAbs;
				}
				else
				{
					rect.Left += rect.width;
					rect.width = 0;
				}
			}

			var deltaRightAbs = Math.Abs(deltaRight);
			if (deltaRight > 0)
			{
				if (deltaRightAbs < rect.width)
				{
					rect.width -= deltaRightAbs;
				}
				else
				{
					rect.width = 0;
				}
			}

			var deltaTopAbs = Math.Abs(deltaTop);
			if (deltaTop < 0)
			{
				if (deltaTopAbs < rect.height)
				{
					rect.Top += deltaTopAbs;
					rect.height -= deltaTopAbs;
				}
				else
				{
					rect.Top += rect.height;
					rect.height = 0;
				}
			}

			var deltaBottomAbs = Math.Abs(deltaBottom);
			if (deltaBottom > 0)
			{
				if (deltaBottomAbs < rect.height)
				{
					rect.height -= deltaBottomAbs;
				}
				else
				{
					rect.height = 0;
				}
			}

			return rect;
		}

		/// <summary>
		/// Grows rect to the traversal's inner minimum size. A Percentage option is multiplied by
		/// the bounds dimension (for example 0.5 × 400 = 200), and a Pixel option is used as given.
		/// The direction of growth depends on which sides carry axes.
		/// </summary>
		private IRectangle ApplyInnerMinSize(IRectangle rect, IRectangle bounds, ICartesianAxisTraversal traversal)
		{
			var minSize = traversal._innerMinSize();
			if (minSize == null)
			{
				return rect;
			}

			var horizontalAxes = traversal._getHorizontalAxisViews();
			var verticalAxes = traversal._getVerticalAxisViews();

			double? minHeight = null;
			var heightOption = minSize.height;
			if (heightOption != null)
			{
				if (heightOption.type == DimensionType.Percentage)
				{
					minHeight = heightOption.value * bounds.height;
				}
				else if (heightOption.type == DimensionType.Pixel)
				{
					minHeight = heightOption.value;
				}
			}

			double? minWidth = null;
			var widthOption = minSize.width;
			if (widthOption != null)
			{
				if (widthOption.type == DimensionType.Percentage)
				{
					minWidth = widthOption.value * bounds.width;
				}
				else if (widthOption.type == DimensionType.Pixel)
				{
					minWidth = widthOption.value;
				}
			}

			if (minWidth.HasValue && rect.width < minWidth.Value)
			{
				var spaceLeft = rect.Left - bounds.Left;
				var spaceRight = bounds.right - rect.right;
				var increase = minWidth.Value - rect.width;
				var hasNear = false;
				var hasFar = false;

				foreach (var axis in verticalAxes)
				{
					if (axis.position == AxisPosition.Near)
					{
						hasNear = true;
					}
					else if (axis.position == AxisPosition.Far)
					{
						hasFar = true;
					}
				}

				// With axes on both sides, the rect grows by the full increase and moves left by a
				// loaded share of it.
				if (hasNear & hasFar)
				{
					rect.Left -= increase * ChartDataLoader.GetDoubleValue(29);
					rect.width += increase;
				}
				else if (hasNear)
				{
					// With only near axes, the rect grows to the right into the free space, and
					// any remainder extends it left. For example, with an increase of 50 and 30
					// free on the right, Left moves 20 and the width grows by 50.
					if (spaceRight < increase)
					{
						var pending = increase - spaceRight;
						rect.Left -= pending;
						rect.width += spaceRight + pending;
					}
					else
					{
						rect.width += increase;
					}
				}
				else if (hasFar)
				{
					if (spaceLeft < increase)
					{
						var pending = increase - spaceLeft;
						rect.Left -= spaceLeft;
						rect.width += spaceLeft + pending;
					}
					else
					{
						rect.Left -= increase;
						rect.width += increase;
					}
				}
			}

			if (minHeight.HasValue && rect.height < minHeight.Value)
			{
				var spaceTop = rect.Top - bounds.Top;
				var spaceBottom = bounds.bottom - rect.bottom;
				var increase = minHeight.Value - rect.height;
				var hasFar = false;
				var hasNear = false;

				foreach (var axis in horizontalAxes)
				{
					if (axis.position == AxisPosition.Near)
					{
						hasNear = true;
					}
					else if (axis.position == AxisPosition.Far)
					{
						hasFar = true;
					}
				}

				if (hasFar & hasNear)
				{
					rect.Top -= increase * ChartDataLoader.GetDoubleValue(29);
					rect.height += increase;
				}
				else if (hasFar)
				{
					if (spaceBottom < increase)
					{
						var pending = increase - spaceBottom;
						rect.Top -= pending;
						rect.height += increase;
					}
					else
					{
						rect.height += increase;
					}
				}
				else if (hasNear)
				{
					if (spaceTop < increase)
					{
						rect.height += increase;
					}
					else
					{
						rect.Top -= increase;
						rect.height += increase;
					}
				}
			}

			return rect;
		}

		/// <summary>
		/// Moves rect without resizing it. Where the measured content sticks out on one side and
		/// has room on the other, it moves by the smaller of the two distances. For example, with
		/// 10 free on the left and 25 overflow on the right, it moves left by 10.
		/// </summary>
		private IRectangle ShiftToFit(IRectangle rect, IRectangle measured, IRectangle limit)
		{
			var deltaLeft = measured.Left - limit.Left;
			var deltaRight = limit.right - measured.right;
			var deltaTop = measured.Top - limit.Top;
			var deltaBottom = limit.bottom - measured.bottom;
			var deltaLeftAbs = Math.Abs(deltaLeft);
			var deltaRightAbs = Math.Abs(deltaRight);

			if (deltaLeft >= 0 && deltaRight <= 0)
			{
				if (deltaLeftAbs > deltaRightAbs)
				{
					rect.Left -= deltaRightAbs;
				}
				else
				{
					rect.Left -= deltaLeftAbs;
				}
			}
			else if (deltaRight >= 0 && deltaLeft <= 0)
			{
				if (deltaRightAbs > deltaLeftAbs)
				{
					rect.Left += deltaLeftAbs;
				}
				else
				{
					rect.Left += deltaRightAbs;
				}
			}

			var deltaTopAbs = Math.Abs(deltaTop);
			var deltaBottomAbs = Math.Abs(deltaBottom);

			if (deltaTop >= 0 && deltaBottom <= 0)
			{
				if (deltaTopAbs > deltaBottomAbs)
				{
					rect.Top -= deltaBottomAbs;
				}
				else
				{
					rect.Top -= deltaTopAbs;
				}
			}
			else if (deltaBottom >= 0 && deltaTop <= 0)
			{
				if (deltaBottomAbs > deltaTopAbs)
				{
					rect.Top += deltaTopAbs;
				}
				else
				{
					rect.Top += deltaBottomAbs;
				}
			}

			return rect;
		}

		/// <summary>
		/// Pushes each edge outward by factor times the free space between measured and limit on
		/// that side. For example, with 40 free on the left and factor 0.5, Left moves −20 and the
		/// width grows by 20.
		/// </summary>
		private IRectangle ExpandByFactor(IRectangle rect, IRectangle measured, IRectangle limit, double factor)
		{
			var spaceLeft = measured.Left - limit.Left;
			var spaceRight = limit.right - measured.right;
			var spaceTop = measured.Top - limit.Top;
			var spaceBottom = limit.bottom - measured.bottom;

			if (spaceLeft > 0)
			{
				rect.Left -= spaceLeft * factor;
				rect.width += spaceLeft * factor;
			}

			if (spaceRight > 0)
			{
				rect.width += spaceRight * factor;
			}

			if (spaceTop > 0)
			{
				rect.Top -= spaceTop * factor;
				rect.height += spaceTop * factor;
			}

			if (spaceBottom > 0)
			{
				rect.height += spaceBottom * factor;
			}

			return rect;
		}

		private IRectangle AdjustForAxes(IRectangle rect, IRectangle measured, IRectangle bounds,
			ICartesianAxisTraversal traversal)
		{
			var horizontalAxes = traversal._getHorizontalAxisViews();
			var verticalAxes = traversal._getVerticalAxisViews();

			if (verticalAxes.Count > 0)
			{
				rect = FitToVerticalAxes(rect, measured, bounds, verticalAxes);
			}

			if (horizontalAxes.Count > 0)
			{
				rect = FitToHorizontalAxes(rect, measured, bounds, horizontalAxes);
			}

			return ApplyInnerMinSize(rect, bounds, traversal);
		}

		/// <summary>
		/// Checks how much of the bounds width lies outside the plot on each side, counted to the
		/// farther of measured and bounds. For example, 240 on the left of 400 gives leftRatio 0.6.
		/// </summary>
		private IRectangle FitToVerticalAxes(IRectangle rect, IRectangle measured, IRectangle bounds,
			List<IAxisView> axes)
		{
			var length = bounds.width;
			var hasFixedWidth = false;
			var hasLeft = false;
			var hasRight = false;

			foreach (var view in axes)
			{
				var axis = (IAxisLabelMeasure) view;
				if (!hasFixedWidth)
				{
					var forced = axis._getForceWidth(length);
					if (forced.HasValue || axis._getForceMaxWidth(length).HasValue)
					{
						hasFixedWidth = true;
					}
				}

				var labelPosition = axis.getLabelPosition();
				var viewPosition = axis.getViewPosition();

				if (labelPosition == Position.Left || viewPosition == Position.Left)
				{
					hasLeft = true;
				}

				if (labelPosition == Position.Right || viewPosition == Position.Right)
				{
					hasRight = true;
				}
			}

			var leftSpace = Math.Max(0, rect.Left - Math.Min(measured.Left, bounds.Left));
			var rightSpace = Math.Max(0, Math.Max(measured.right, bounds.right) - rect.right);
			var leftRatio = leftSpace / length;
			var rightRatio = rightSpace / length;

			// With a forced width, the plot is collapsed to zero width only when the two side
			// ratios add up to more than 1. Its position then depends on which side exceeds the
			// loaded threshold.
			if (hasFixedWidth)
			{
				if (!(leftRatio + rightRatio > 1))
				{
					return rect;
				}

				var threshold = ChartDataLoader.GetDoubleValue(29);
				var leftExceeds = hasLeft && leftRatio >= threshold;
				var rightExceeds = hasRight && rightRatio >= threshold;

				if (leftExceeds & rightExceeds)
				{
					rect.Left = bounds.Left + length * threshold;
					rect.width = 0;
				}
				else if (leftExceeds & hasRight)
				{
					rect.Left = bounds.right - rightSpace;
					rect.width = 0;
				}
				else if (rightExceeds & hasLeft)
				{
					rect.Left = bounds.Left + leftSpace;
					rect.width = 0;
				}

				return rect;
			}

			// Without forced widths, once the combined ratio passes a loaded limit, the plot is
			// reset to a loaded minimum share of the width. It is placed beside whichever side is
			// too wide.
			var minRatio = ChartDataLoader.GetDoubleValue(34);
			if (!(leftRatio + rightRatio > ChartDataLoader.GetDoubleValue(35)))
			{
				return rect;
			}

			var autoThreshold = ChartDataLoader.GetDoubleValue(77);
			var leftTooWide = hasLeft && leftRatio >= autoThreshold;
			var rightTooWide = hasRight && rightRatio >= autoThreshold;

			if (leftTooWide & rightTooWide)
			{
				rect.Left = bounds.Left + length * autoThreshold;
				rect.width = length * minRatio;
			}
			else if (leftTooWide)
			{
				rect.Left = bounds.right - rightSpace - length * minRatio;
				rect.width = length * minRatio;
			}
			else if (rightTooWide)
			{
				rect.Left = bounds.Left + leftSpace;
				rect.width = length * minRatio;
			}

			return rect;
		}

		/// <summary>
		/// Mirrors FitToVerticalAxes along the height, using the top and bottom space around the
		/// plot and the horizontal-axis views.
		/// </summary>
		private IRectangle FitToHorizontalAxes(IRectangle rect, IRectangle measured, IRectangle bounds,
			List<IAxisView> axes)
		{
			var length = bounds.height;
			var hasFixedHeight = false;
			var hasTop = false;
			var hasBottom = false;

			foreach (var view in axes)
			{
				var axis = (IAxisLabelMeasure) view;
				if (!hasFixedHeight)
				{
					var forced = axis._getForceHeight(length);
					if (forced.HasValue || axis._getForceMaxHeight(length).HasValue)
					{
						hasFixedHeight = true;
					}
				}

				var labelPosition = axis.getLabelPosition();
				var viewPosition = axis.getViewPosition();

				if (labelPosition == Position.Top || viewPosition == Position.Top)
				{
					hasTop = true;
				}

				if (labelPosition == Position.Bottom || viewPosition == Position.Bottom)
				{
					hasBottom = true;
				}
			}

			var topSpace = Math.Max(0, rect.Top - Math.Min(measured.Top, bounds.Top));
			var bottomSpace = Math.Max(0, Math.Max(measured.bottom, bounds.bottom) - rect.bottom);
			var topRatio = topSpace / length;
			var bottomRatio = bottomSpace / length;

			if (hasFixedHeight)
			{
				if (!(topRatio + bottomRatio > 1))
				{
					return rect;
				}

				var threshold = ChartDataLoader.GetDoubleValue(29);
				var topExceeds = hasTop && topRatio >= threshold;
				var bottomExceeds = hasBottom && bottomRatio >= threshold;

				if (topExceeds & bottomExceeds)
				{
					rect.Top = bounds.Top + length * threshold;
					rect.height = 0;
				}
				else if (topExceeds & hasBottom)
				{
					rect.Top = bounds.bottom - bottomSpace;
					rect.height = 0;
				}
				else if (bottomExceeds & hasTop)
				{
					rect.Top = bounds.Top + topSpace;
					rect.height = 0;
				}

				return rect;
			}

			var minRatio = ChartDataLoader.GetDoubleValue(34);
			if (!(topRatio + bottomRatio > ChartDataLoader.GetDoubleValue(35)))
			{
				return rect;
			}

			var autoThreshold = ChartDataLoader.GetDoubleValue(77);
			var topTooHigh = hasTop && topRatio >= autoThreshold;
			var bottomTooHigh = hasBottom && bottomRatio >= autoThreshold;

			if (topTooHigh & bottomTooHigh)
			{
				rect.Top = bounds.Top + length * autoThreshold;
				rect.height = length * minRatio;
			}
			else if (topTooHigh)
			{
				rect.Top = bounds.bottom - bottomSpace - length * minRatio;
				rect.height = length * minRatio;
			}
			else if (bottomTooHigh)
			{
				rect.Top = bounds.Top + topSpace;
				rect.height = length * minRatio;
			}

			return rect;
		}

		/// <summary>
		/// Takes the axis-aligned box around the four corners of each rotated shape and joins all
		/// the boxes together. An empty list gives null.
		/// </summary>
		private IRectangle GetShapesBounds(List<RotatedShape> shapes)
		{
			IRectangle bounds = null;

			foreach (var shape in shapes)
			{
				var left = Math.Min(Math.Min(shape.leftTop.x, shape.rightTop.x),
					Math.Min(shape.rightBottom.x, shape.leftBottom.x));
				var right = Math.Max(Math.Max(shape.leftTop.x, shape.rightTop.x),
					Math.Max(shape.rightBottom.x, shape.leftBottom.x));
				var top = Math.Min(Math.Min(shape.leftTop.y, shape.rightTop.y),
					Math.Min(shape.rightBottom.y, shape.leftBottom.y));
				var bottom = Math.Max(Math.Max(shape.leftTop.y, shape.rightTop.y),
					Math.Max(shape.rightBottom.y, shape.leftBottom.y));

				bounds = Union(bounds, new Rectangle(left, top, right - left, bottom - top));
			}

			return bounds;
		}

		/// <summary>
		/// Keeps the top-left corner and divides the width and height by the given scales.
		/// </summary>
		private IRectangle ScaleRectangle(IRectangle rect, double horizontalScale, double verticalScale)
		{
			return new Rectangle(rect.Left, rect.Top, rect.width / horizontalScale, rect.height / verticalScale);
		}
	}
}
