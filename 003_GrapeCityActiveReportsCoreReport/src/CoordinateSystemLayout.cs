/*
 * Lays out a Cartesian chart by shrinking the given bounds by the configured padding, measuring
 * how much room the axis labels need on each side, shrinking the plot area again by that room, and
 * then placing each axis band beside the plot or at the crossing axis's origin.
 * _layoutCoordinateSystem drives the sequence and calls LayoutPlotArea between measurement passes,
 * because LayoutPlotArea rewrites every axis scale range and the end-label measurement and origin
 * placement read tick positions through those ranges. The plot rectangle and the draw rectangle
 * are shared, mutable IRectangle objects that each step updates in place. The measure passes raise
 * the axis margins by taking maxima and never lower them. The result pairs the draw rectangle,
 * which can differ in size from the plot when the system scrolls, with the plot rectangle.
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.Rendering;
using GrapeCity.DataVisualization.Options;
using ValueLabels = GrapeCity.DataVisualization.Options.AxisPosition;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// The only state is the padding source, read again on every layout call.
	/// </summary>
	internal class CoordinateSystemLayout : ICoordinateSystemLayoutPolicy
	{
		private readonly IPaddingHolder paddingHolder;
		public CoordinateSystemLayout(IPaddingHolder holder)
		{
			paddingHolder = holder;
		}
		/// <summary>
		/// Counts an axis as on its normal side when its labels aren't set to outside and its
		/// position is normal; for tilted labels this picks between the sine and the cosine
		/// projection of an end label.
		/// </summary>
		private bool IsNormalSide(IAxisView axis)
		{
			if (axis._labels().GetValueOrDefault() == ValueLabels.outside)
			{
				return false;
			}
			return axis._position() == AxisPosition.normal;
		}
		/// <summary>
		/// Converts padding options to per-edge margins. An edge whose type casts to 3 is a
		/// fraction of the rectangle's width (left, right) or height (top, bottom); any other type
		/// is used as an absolute value. For example, a width of 400 with a left value of 0.05 of
		/// that type gives a left margin of 20. A null option yields all-zero margins.
		/// </summary>
		private ElementMargin ResolvePadding(IRectangle rect, PaddingOption3 padding)
		{
			ElementMargin margin = new ElementMargin(0, 0, 0, 0);
			if (padding == null)
			{
				return margin;
			}
			margin.Left = (int)padding.left.type == 3 ? rect.width * padding.left.value : padding.left.value;
			margin._right = (int)padding.right.type == 3 ? rect.width * padding.right.value : padding.right.value;
			margin.Top = (int)padding.top.type == 3 ? rect.height * padding.top.value : padding.top.value;
			margin._bottom = (int)padding.bottom.type == 3 ? rect.height * padding.bottom.value : padding.bottom.value;
			return margin;
		}
		/// <summary>
		/// The first range value is the rectangle's bottom and the second its top, so the scale's
		/// start maps to the bottom edge; MeasureVerticalAxes relies on this when it pairs the
		/// first tick label with the bottom. useSetRange picks _setRange over _internalSetRange.
		/// </summary>
		private void SetVerticalRange(IAxisLabelMeasure axis, IRectangle rect, bool useSetRange)
		{
			if (useSetRange)
			{
				axis._scaleModel._setRange(new List<double>
				{
					rect.bottom,
					rect.Top
				});
				return;
			}
			axis._scaleModel._internalSetRange(new List<double>
			{
				rect.bottom,
				rect.Top
			});
		}
		/// <summary>
		/// The range runs from the left edge to the right edge, which MeasureHorizontalAxes relies
		/// on when it pairs the first tick label with the left edge.
		/// </summary>
		private void SetHorizontalRange(IAxisLabelMeasure axis, IRectangle rect, bool useSetRange)
		{
			if (useSetRange)
			{
				axis._scaleModel._setRange(new List<double>
				{
					rect.Left,
					rect.right
				});
				return;
			}
			axis._scaleModel._internalSetRange(new List<double>
			{
				rect.Left,
				rect.right
			});
		}
		/// <summary>
		/// Pushes the same rectangle into every axis of the system; the casts assume each axis view
		/// also implements IAxisLabelMeasure.
		/// </summary>
		private void SetAxesRange(ICartesianCoordinateSystem system, IRectangle rect, bool useSetRange)
		{
			foreach (IAxisView axis in system._getVerticalAxisViews())
			{
				SetVerticalRange((IAxisLabelMeasure)axis, rect, useSetRange);
			}
			foreach (IAxisView axis in system._getHorizontalAxisViews())
			{
				SetHorizontalRange((IAxisLabelMeasure)axis, rect, useSetRange);
			}
		}
		/// <summary>
		/// Shrinks the rectangle in place by the margin. When the margins exceed a dimension, that
		/// dimension collapses to zero and is centred on the original span: left 0, width 10 and
		/// margins 8 and 8 give left 8 and width -6, so left moves back by 3 to 5 with width 0, the
		/// midpoint of 0..10.
		/// </summary>
		private void ApplyMargin(IRectangle rect, ElementMargin margin)
		{
			double left = rect.Left + margin.Left;
			double top = rect.Top + margin.Top;
			double width = rect.width - margin.Left - margin._right;
			double height = rect.height - margin.Top - margin._bottom;
			if (width < 0)
			{
				left -= -width / 2.0;
				width = 0;
			}
			if (height < 0)
			{
				top -= -height / 2.0;
				height = 0;
			}
			rect.Left = left;
			rect.width = width;
			rect.height = height;
			rect.Top = top;
		}
		/// <summary>
		/// Applies the margin to the plot rectangle in place, derives the draw rectangle from it
		/// and re-ranges all axes to the draw rectangle. Because rect is mutated, a second call
		/// with another margin shrinks an already shrunk rectangle, so margins add up across calls.
		/// </summary>
		private void LayoutPlotArea(ICartesianCoordinateSystem system, IRectangle rect, IRectangle drawRect, ElementMargin margin)
		{
			ApplyMargin(rect, margin);
			// When scrolling, the draw size is the plot size divided by the view size factors: a
			// plot width of 300 with _horizontalViewSize 0.5 gives a draw width of 600 from the
			// same left edge.
			if (system._canScroll())
			{
				drawRect.Left = rect.Left;
				drawRect.Top = rect.Top;
				drawRect.width = rect.width / system._horizontalViewSize;
				drawRect.height = rect.height / system._verticalViewSize;
			}
			else
			{
				drawRect.Left = rect.Left;
				drawRect.width = rect.width;
				drawRect.Top = rect.Top;
				drawRect.height = rect.height;
			}
			// This must come after the draw rectangle is updated, since later measuring and
			// placement read tick positions through these ranges.
			SetAxesRange(system, drawRect, true);
		}
		/// <summary>
		/// Pareto, percent and proportion scales count as percent scales; for the first horizontal
		/// axis this switches on end-label measurement in _layoutCoordinateSystem.
		/// </summary>
		private bool IsPercentScale(IAxisLabelMeasure axis)
		{
			ValueScaleType scaleType = axis._getScaleType();
			if (scaleType == ValueScaleType.pareto)
			{
				return true;
			}
			if (scaleType == ValueScaleType.percent)
			{
				return true;
			}
			return scaleType == ValueScaleType.proportion;
		}
		/// <summary>
		/// Returns the band height followed by the other-side label height. The measured height is
		/// capped at the suggested height; with an other side only the lines part counts toward the
		/// band and the labels' height is reported separately, otherwise the whole size counts and
		/// the second value stays 0. A forced height then overrides, and a forced maximum caps even
		/// that: suggested 50, measured 60 and forced maximum 40 give 40.
		/// </summary>
		private List<double> MeasureAxisHeight(IAxisLabelMeasure axis, ISize available, IRenderSurface surface)
		{
			double lheight = 0;
			IAxisSizeView lines;
			double height = 0;
			double suggested = axis._getSuggestHeight(available.height);
			lines = axis._measure(surface, new RegionSize(available.width, suggested));
			if (axis._hasOtherSide())
			{
				height = lines._linesSize.height > suggested ? suggested : lines._linesSize.height;
				lheight = lines._lablesSize.height;
			}
			else
			{
				height = lines._size.height > suggested ? suggested : lines._size.height;
			}
			double? nullable = axis._getForceHeight(available.height);
			if (nullable.HasValue)
			{
				height = nullable.Value;
			}
			double? nullable2 = axis._getForceMaxHeight(available.height);
			if (nullable2.HasValue && height > nullable2.Value)
			{
				height = nullable2.Value;
			}
			return new List<double>
			{
				height,
				lheight
			};
		}
		/// <summary>
		/// Width counterpart of MeasureAxisHeight, returning the band width followed by the
		/// other-side label width, with the same capping and forcing order.
		/// </summary>
		private List<double> MeasureAxisWidth(IAxisLabelMeasure axis, ISize available, IRenderSurface surface)
		{
			double lwidth = 0;
			IAxisSizeView lines;
			double width = 0;
			double suggested = axis._getSuggestWidth(available.width);
			lines = axis._measure(surface, new RegionSize(suggested, available.height));
			if (axis._hasOtherSide())
			{
				width = lines._linesSize.width > suggested ? suggested : lines._linesSize.width;
				lwidth = lines._lablesSize.width;
			}
			else
			{
				width = lines._size.width > suggested ? suggested : lines._size.width;
			}
			double? nullable = axis._getForceWidth(available.width);
			if (nullable.HasValue)
			{
				width = nullable.Value;
			}
			double? nullable2 = axis._getForceMaxWidth(available.width);
			if (nullable2.HasValue && width > nullable2.Value)
			{
				width = nullable2.Value;
			}
			return new List<double>
			{
				width,
				lwidth
			};
		}
		/// <summary>
		/// Decides whether the axis crosses inside the plot, in which case its band reserves no
		/// outer margin. It's false with no cross axis, no origin, or an unknown cross-axis minimum
		/// or maximum, and false when a normal-position axis has its origin exactly at the cross
		/// minimum or an opposite-position axis exactly at the cross maximum, since that puts it on
		/// the plot edge.
		/// </summary>
		private bool IsInsidePlot(IAxisLabelMeasure axis, IAxisLabelMeasure crossAxis)
		{
			if (crossAxis == null)
			{
				return false;
			}
			double? nullable = axis._getAcutalOrigin();
			if (!nullable.HasValue)
			{
				return false;
			}
			double? nullable2 = crossAxis._scaleModel._minimum;
			double? nullable3 = crossAxis._scaleModel._maximum;
			if (!nullable2.HasValue || !nullable3.HasValue)
			{
				return false;
			}
			double origin = nullable.Value;
			double dmin = nullable2.Value;
			double dmax = nullable3.Value;
			if (axis._position() == AxisPosition.normal && origin == dmin)
			{
				return false;
			}
			if (origin == dmax && axis._position() == AxisPosition.opposite)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// The first pass stacks band heights per edge, so two bottom axes of 20 and 15 reserve 35,
		/// and raises the margin's top and bottom to those sums if larger. A center position or an
		/// axis inside the plot reserves no band. The second pass, run only with measureEnds, finds
		/// how far the outermost tick labels stick out past the plot's left and right edges and
		/// raises those margins to the largest overhang.
		/// </summary>
		private void MeasureHorizontalAxes(IRenderSurface surface, List<IAxisLabelMeasure> axes, IAxisLabelMeasure crossAxis, IRectangle bounds, IRectangle plotRect, IRectangle drawRect, ElementMargin margin, bool measureEnds)
		{
			double contenttop = 0, contentbottom = 0, minleft = 0, maxright = 0;
			RegionSize axisLen = new RegionSize(drawRect.width, bounds.height);
			foreach (IAxisLabelMeasure axis in axes)
			{
				Position position = axis.getViewPosition();
				Position lposition = axis.getLabelPosition();
				List<double> labelsizes = MeasureAxisHeight(axis, axisLen, surface);
				double label = labelsizes[0];
				double other = labelsizes[1];
				bool hasOtherSide = axis._hasOtherSide();
				double top = 0, bottom = 0;
				if (!IsInsidePlot(axis, crossAxis))
				{
					if (position == Position.top)
					{
						top = label;
					}
					else if (position == Position.bottom)
					{
						bottom = label;
					}
				}
				// Other-side labels share the edge with the band, so the larger of the two is kept
				// rather than their sum.
				if (hasOtherSide == true && position != Position.center)
				{
					if (lposition == Position.top)
					{
						top = other > top ? other : top;
					}
					else if (lposition == Position.bottom)
					{
						bottom = other > bottom ? other : bottom;
					}
				}
				contenttop += top;
				contentbottom += bottom;
			}
			margin.Top = contenttop > margin.Top ? contenttop : margin.Top;
			margin._bottom = contentbottom > margin._bottom ? contentbottom : margin._bottom;
			if (!measureEnds)
			{
				return;
			}
			minleft = maxright = 0;
			foreach (IAxisLabelMeasure axis in axes)
			{
				List<TickLabelView> labelViews = axis._majorTickLabelViews();
				if (labelViews.Count != 0 && axis.getLabelPosition() != Position.center && axis.getViewPosition() != Position.center)
				{
					double? angle = axis._getCorrectAngle();
					double angel = angle.HasValue ? angle.Value : 0.0;
					int count = labelViews.Count;
					bool reverse = axis._scaleModel._getReversed();
					bool axisposition = IsNormalSide(axis);
					List<double> sizes = MeasureAxisHeight(axis, axisLen, surface);
					RegionSize axislen = new RegionSize(axisLen.width, sizes[0] + sizes[1]);
					// The label at the left end is the first one unless the scale is reversed.
					TickLabelView labelview = !reverse ? labelViews[0] : labelViews[count - 1];
					ISize size = axis._measureLabelSize(surface, axislen, labelview);
					double padding = 0;
					// A level label is centred on its tick, so half its width sticks out; at 90
					// degrees or steeper it's half its height; between those, the projection used
					// depends on whether the tilt direction matches the axis side.
					if (angel == 0)
					{
						padding = size.width / 2.0;
					}
					else if (angel >= 90.0 || angel <= -90.0)
					{
						padding = size.height / 2.0;
					}
					else
					{
						padding = (angel > 0) == axisposition ? MathHelper.sin(MathHelpers._degreeToRadian(MathHelper.abs(angel))) * size.height : MathHelper.cos(MathHelpers._degreeToRadian(MathHelper.abs(angel))) * size.width;
					}
					// The room between the plot's left edge and the tick is subtracted: a 40-wide
					// level label gives 20, and a tick 5 right of the edge leaves 15. A negative
					// result can't lower minleft below 0.
					int pdl = axis._scaleModel._value(labelview.tick) == null ? 0 : 1;
					if (pdl != 0)
					{
						padding -= (double)axis._scaleModel._value(labelview.tick) - plotRect.Left;
					}
					minleft = padding > minleft ? padding : minleft;
					// The label at the right end is the last one unless reversed; the sine and
					// cosine roles swap relative to the left end.
					labelview = !reverse ? labelViews[count - 1] : labelViews[0];
					size = axis._measureLabelSize(surface, axislen, labelview);
					padding = 0;
					if (angel == 0)
					{
						padding = size.width / 2.0;
					}
					else if (angel >= 90.0 || angel <= -90.0)
					{
						padding = size.height / 2.0;
					}
					else
					{
						padding = (angel > 0) == axisposition ? MathHelper.cos(MathHelpers._degreeToRadian(MathHelper.abs(angel))) * size.width : MathHelper.sin(MathHelpers._degreeToRadian(MathHelper.abs(angel))) * size.height;
					}
					int pdr = axis._scaleModel._value(labelview.tick) == null ? 0 : 1;
					if (pdr != 0)
					{
						padding -= (plotRect.right - (double)axis._scaleModel._value(labelview.tick));
					}
					maxright = padding > maxright ? padding : maxright;
				}
			}
			// Margins only grow here, keeping room already reserved in this margin by earlier
			// passes.
			margin.Left = minleft > margin.Left ? minleft : margin.Left;
			margin._right = maxright > margin._right ? maxright : margin._right;
		}
		/// <summary>
		/// Mirror of MeasureHorizontalAxes: band widths stack into the left and right margins, and
		/// the end pass measures overhang past the plot's bottom and top, taking half the height of
		/// a level label and half the width at 90 degrees or more.
		/// </summary>
		private void MeasureVerticalAxes(IRenderSurface surface, List<IAxisLabelMeasure> axes, IAxisLabelMeasure crossAxis, IRectangle bounds, IRectangle plotRect, IRectangle drawRect, ElementMargin margin, bool measureEnds)
		{
			double contentright = 0, contentleft = 0, maxbottom = 0, maxtop = 0;
			RegionSize axisLen = new RegionSize(bounds.width, drawRect.height);
			foreach (IAxisLabelMeasure axis in axes)
			{
				Position position = axis.getViewPosition();
				Position lposition = axis.getLabelPosition();
				List<double> labelsizes = MeasureAxisWidth(axis, axisLen, surface);
				double label = labelsizes[0];
				double other = labelsizes[1];
				bool hasOtherSide = axis._hasOtherSide();
				double left = 0, right = 0;
				if (!IsInsidePlot(axis, crossAxis))
				{
					if (position == Position.left)
					{
						left = label;
					}
					else if (position == Position.right)
					{
						right = label;
					}
				}
				if (hasOtherSide == true && position != Position.center)
				{
					if (lposition == Position.left)
					{
						left = other > left ? other : left;
					}
					else if (lposition == Position.right)
					{
						right = other > right ? other : right;
					}
				}
				contentleft += left;
				contentright += right;
			}
			margin.Left = contentleft > margin.Left ? contentleft : margin.Left;
			margin._right = contentright > margin._right ? contentright : margin._right;
			if (!measureEnds)
			{
				return;
			}
			maxbottom = maxtop = 0;
			foreach (IAxisLabelMeasure axis in axes)
			{
				List<TickLabelView> labelViews = axis._majorTickLabelViews();
				if (labelViews.Count != 0 && axis.getLabelPosition() != Position.center && axis.getViewPosition() != Position.center)
				{
					double? angle = axis._getCorrectAngle();
					double angel = angle.HasValue ? angle.Value : 0.0;
					int count = labelViews.Count;
					bool reverse = axis._scaleModel._getReversed();
					bool axisposition = IsNormalSide(axis);
					List<double> sizes = MeasureAxisWidth(axis, axisLen, surface);
					RegionSize axislen = new RegionSize(sizes[0] + sizes[1], axisLen.height);
					// Because vertical ranges run bottom to top, the first label (the last when
					// reversed) is the one at the bottom edge.
					TickLabelView labelview = !reverse ? labelViews[0] : labelViews[count - 1];
					ISize size = axis._measureLabelSize(surface, axislen, labelview);
					double padding = 0;
					if (angel == 0)
					{
						padding = size.height / 2.0;
					}
					else if (angel >= 90.0 || angel <= -90.0)
					{
						padding = size.width / 2.0;
					}
					else
					{
						padding = (angel > 0) == axisposition ? MathHelper.cos(MathHelpers._degreeToRadian(MathHelper.abs(angel))) * size.height : MathHelper.sin(MathHelpers._degreeToRadian(MathHelper.abs(angel))) * size.width;
					}
					// Room between the tick and the plot's bottom is subtracted: a 12-high level
					// label gives 6, and a tick 4 above the bottom leaves 2.
					int pdd = axis._scaleModel._value(labelview.tick) == null ? 0 : 1;
					if (pdd != 0)
					{
						padding -= (plotRect.bottom - (double)axis._scaleModel._value(labelview.tick));
					}
					maxbottom = padding > maxbottom ? padding : maxbottom;
					labelview = !reverse ? labelViews[count - 1] : labelViews[0];
					size = axis._measureLabelSize(surface, axislen, labelview);
					padding = 0;
					if (angel == 0)
					{
						padding = size.height / 2.0;
					}
					else if (angel >= 90.0 || angel <= -90.0)
					{
						padding = size.width / 2.0;
					}
					else
					{
						padding = (angel > 0) == axisposition ? MathHelper.sin(MathHelpers._degreeToRadian(MathHelper.abs(angel))) * size.width : MathHelper.cos(MathHelpers._degreeToRadian(MathHelper.abs(angel))) * size.height;
					}
					int pdu = axis._scaleModel._value(labelview.tick) == null ? 0 : 1;
					if (pdu != 0)
					{
						padding -= (double)axis._scaleModel._value(labelview.tick) - plotRect.Top;
					}
					maxtop = padding > maxtop ? padding : maxtop;
				}
			}
			margin.Top = maxtop > margin.Top ? maxtop : margin.Top;
			margin._bottom = maxbottom > margin._bottom ? maxbottom : margin._bottom;
		}
		/// <summary>
		/// Places one horizontal axis band. With a crossing position (the cross axis's coordinate
		/// for this axis's origin), a top band ends at that line and a bottom band starts at it;
		/// otherwise the band sits against the plot's top or bottom. A center position leaves the
		/// band's top at 0.
		/// </summary>
		private void LayoutHorizontalAxis(IRenderSurface surface, IRenderState state, IAxisLabelMeasure axis, IRectangle bounds, IRectangle plotRect, IRectangle drawRect, IAxisLabelMeasure crossAxis)
		{
			RegionSize axislen = new RegionSize(drawRect.width, bounds.height);
			double? acutalorigin = axis._getAcutalOrigin();
			Position lposition = axis.getLabelPosition();
			Position position = axis.getViewPosition();
			List<double> labelsizes = MeasureAxisHeight(axis, axislen, surface);
			double top = labelsizes[0];
			double bottom = labelsizes[1];
			bool hasOtherSide = axis._hasOtherSide();
			double? originL = null;
			if (acutalorigin != null && crossAxis != null)
			{
				originL = crossAxis._scaleModel._value(acutalorigin);
			}
			// The band spans the draw width rather than the plot width; the other-side rectangle
			// exists only when the axis has an other side, and its height is the second measured
			// value.
			Rectangle layoutAxisRect = new Rectangle(drawRect.Left, 0, drawRect.width, top), layoutAxisRectR = hasOtherSide == true ? new Rectangle(drawRect.Left, 0, drawRect.width, bottom) : null;
			if (originL != null)
			{
				if (position == Position.top)
				{
					layoutAxisRect.Top = (double)originL - top;
				}
				else if (position == Position.bottom)
				{
					layoutAxisRect.Top = (double)originL;
				}
			}
			else
			{
				if (position == Position.top)
				{
					layoutAxisRect.Top = plotRect.Top - top;
				}
				else if (position == Position.bottom)
				{
					layoutAxisRect.Top = plotRect.bottom;
				}
			}
			// Other-side labels are placed against the plot edges even when the main band follows
			// the origin.
			if (layoutAxisRectR != null)
			{
				if (lposition == Position.top)
				{
					layoutAxisRectR.Top = plotRect.Top - bottom;
				}
				else if (lposition == Position.bottom)
				{
					layoutAxisRectR.Top = plotRect.bottom;
				}
			}
			// Both state rectangles are set only for the duration of _layout and cleared
			// afterwards, so a later axis doesn't see this axis's content or other-side rectangle.
			state._lineCartesianCoordinateSystemContent = new Rectangle(drawRect.Left, drawRect.Top, drawRect.width, plotRect.height);
			if (hasOtherSide == true)
			{
				state._otherSideRect = layoutAxisRectR;
				axis._layout(surface, layoutAxisRect, state);
				state._otherSideRect = null;
			}
			else
			{
				axis._layout(surface, layoutAxisRect, state);
			}
			state._lineCartesianCoordinateSystemContent = null;
		}
		/// <summary>
		/// Vertical counterpart of LayoutHorizontalAxis: a left band ends at the crossing position
		/// or the plot's left edge, a right band starts there, and the band spans the draw height.
		/// </summary>
		private void LayoutVerticalAxis(IRenderSurface surface, IRenderState state, IAxisLabelMeasure axis, IRectangle bounds, IRectangle plotRect, IRectangle drawRect, IAxisLabelMeasure crossAxis)
		{
			RegionSize axislen = new RegionSize(bounds.width, drawRect.height);
			List<double> labelsizes = MeasureAxisWidth(axis, axislen, surface);
			double left = labelsizes[0];
			double right = labelsizes[1];
			double? acutalorigin = axis._getAcutalOrigin();
			Position position = axis.getViewPosition();
			Position lposition = axis.getLabelPosition();
			bool hasOtherSide = axis._hasOtherSide();
			double? originB = null;
			if (acutalorigin != null && crossAxis != null)
			{
				originB = crossAxis._scaleModel._value(acutalorigin);
			}
			Rectangle layoutAxisRect = new Rectangle(0, drawRect.Top, left, drawRect.height), layoutAxisRectR = hasOtherSide == true ? new Rectangle(0, drawRect.Top, right, drawRect.height) : null;
			if (originB != null)
			{
				if (position == Position.left)
				{
					layoutAxisRect.Left = (double)originB - left;
				}
				else if (position == Position.right)
				{
					layoutAxisRect.Left = (double)originB;
				}
			}
			else
			{
				if (position == Position.left)
				{
					layoutAxisRect.Left = plotRect.Left - left;
				}
				else if (position == Position.right)
				{
					layoutAxisRect.Left = plotRect.right;
				}
			}
			if (layoutAxisRectR != null)
			{
				if (lposition == Position.left)
				{
					layoutAxisRectR.Left = plotRect.Left - right;
				}
				else if (lposition == Position.right)
				{
					layoutAxisRectR.Left = plotRect.right;
				}
			}
			// The content rectangle pairs the draw rectangle's vertical extent with the plot's
			// width.
			state._lineCartesianCoordinateSystemContent = new Rectangle(drawRect.Left, drawRect.Top, plotRect.width, drawRect.height);
			if (layoutAxisRectR != null)
			{
				state._otherSideRect = layoutAxisRectR;
				axis._layout(surface, layoutAxisRect, state);
				state._otherSideRect = null;
			}
			else
			{
				axis._layout(surface, layoutAxisRect, state);
			}
			state._lineCartesianCoordinateSystemContent = null;
		}
		/// <summary>
		/// Returns null for views that aren't Cartesian. rect becomes the plot rectangle and c1 the
		/// draw rectangle; both start as copies of bounds, and the configured padding is applied
		/// once before measuring, so axis margins collected in padding2 are added on top of it.
		/// </summary>
		public IPlotRects _layoutCoordinateSystem(IRenderSurface surface, IRectangle bounds, IRenderState state, ICoordinateSystemView view)
		{
			if (!(view is ICartesianCoordinateSystem))
			{
				return null;
			}
			IRectangle rect = bounds.clone();
			ElementMargin padding1 = ResolvePadding(bounds, paddingHolder.padding);
			ICartesianCoordinateSystem layout = (ICartesianCoordinateSystem)view;
			IRectangle c1 = bounds.clone();
			List<IAxisLabelMeasure> v = ArrayExtensions.asArray<IAxisLabelMeasure>(layout._getVerticalAxisViews());
			List<IAxisLabelMeasure> h = ArrayExtensions.asArray<IAxisLabelMeasure>(layout._getHorizontalAxisViews());
			LayoutPlotArea(layout, rect, c1, padding1);
			ElementMargin padding2 = new ElementMargin(0, 0, 0, 0);
			// With only horizontal axes, end labels are measured only for percent-type scales, and
			// no cross axis is passed, so no axis counts as inside the plot.
			if (v.Count == 0 && h.Count != 0)
			{
				if (IsPercentScale(ArrayExtensions.Get(h, 0)) == false)
				{
					MeasureHorizontalAxes(surface, h, null, bounds, rect, c1, padding2, false);
				}
				else
				{
					MeasureHorizontalAxes(surface, h, null, bounds, rect, c1, padding2, true);
				}
				LayoutPlotArea(layout, rect, c1, padding2);
			}
			else if (v.Count != 0 && h.Count == 0)
			{
				// With only vertical axes, end labels are always measured.
				MeasureVerticalAxes(surface, v, null, bounds, rect, c1, padding2, true);
				LayoutPlotArea(layout, rect, c1, padding2);
			}
			else if (v.Count != 0 && h.Count != 0)
			{
				// With both kinds, vertical axes are measured first, then a trial layout on a copy
				// of the plot rectangle re-ranges the axes so horizontal measuring sees the
				// narrowed width and updated tick positions; the final layout applies the combined
				// padding2 to the real plot rectangle. Each kind uses the other kind's first axis
				// as its cross axis.
				IRectangle axisRect = rect.clone();
				MeasureVerticalAxes(surface, v, ArrayExtensions.Get(h, 0), bounds, rect, c1, padding2, true);
				LayoutPlotArea(layout, axisRect, c1, padding2);
				if (IsPercentScale(ArrayExtensions.Get(h, 0)) == false)
				{
					MeasureHorizontalAxes(surface, h, ArrayExtensions.Get(v, 0), bounds, axisRect, c1, padding2, false);
				}
				else
				{
					MeasureHorizontalAxes(surface, h, ArrayExtensions.Get(v, 0), bounds, axisRect, c1, padding2, true);
				}
				LayoutPlotArea(layout, rect, c1, padding2);
			}
			// Bands are placed only after the final plot layout, so origin lookups use the final
			// ranges; with no axes at all only the configured padding has been applied.
			foreach (IAxisLabelMeasure ce in v)
			{
				LayoutVerticalAxis(surface, state, ce, bounds, rect, c1, ArrayExtensions.Get(h, 0));
			}
			foreach (IAxisLabelMeasure cs in h)
			{
				LayoutHorizontalAxis(surface, state, cs, bounds, rect, c1, ArrayExtensions.Get(v, 0));
			}
			// Returns the draw rectangle together with the plot rectangle.
			return new PlotCoordinateSystem(c1, rect);
		}
	}
}
