/*
 * Lays out vertical bar charts that have a mirrored horizontal axis, with each mirrored axis drawn
 * across half of the plot. A view is accepted only if it passes the checks in FilterView. The
 * overrides then give a mirrored axis half of the plot's range and half of its width, choosing the
 * half by the axis direction. The vertical axis is placed at the split between the two halves.
 * Axes that are not mirrored fall through to the base layout.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

internal class MirroredAxisLayout : CartesianAxisLayoutProvider
{
	protected override ICartesianAxisTraversal FilterView(ICoordinateSystemView view)
	{
		// All four conditions must hold: a cartesian system, a traversal whose layout type is
		// "VerticalBarChartLayout", a definition of type "BarView", and at least one horizontal
		// axis view that reports _isMirror. Otherwise null is returned and the view is left to
		// other layouts.
		if (view is ICartesianCoordinateSystem)
		{
			ICartesianAxisTraversal val = view as ICartesianAxisTraversal;
			if (val != null && val._getLayoutType() == "VerticalBarChartLayout" && val._getDefinition()._getType() == "BarView" && ArrayExtensions.AnyMatch(val._getHorizontalAxisViews(), (IAxisView axisView) => axisView._isMirror()))
			{
				return val;
			}
		}
		return null;
	}

	protected override void ApplyHorizontalAxisRange(IAxisLabelMeasure axis, IRectangle rect, bool useSetRange)
	{
		// A forward axis maps to the right half and any other axis, including a null direction,
		// maps to the left half. With Left 0 and width 200, forward gives [100, 200] and backward
		// gives [0, 100]. useSetRange chooses _setRange over _internalSetRange.
		if (!axis._isMirror())
		{
			base.ApplyHorizontalAxisRange(axis, rect, useSetRange);
		}
		else if (axis._getIsForwardDirection().GetValueOrDefault())
		{
			if (useSetRange)
			{
				axis._scaleModel._setRange(new List<double>
				{
					rect.Left + rect.width * 0.5,
					rect.right
				});
			}
			else
			{
				axis._scaleModel._internalSetRange(new List<double>
				{
					rect.Left + rect.width * 0.5,
					rect.right
				});
			}
		}
		else if (useSetRange)
		{
			axis._scaleModel._setRange(new List<double>
			{
				rect.Left,
				rect.right - rect.width * 0.5
			});
		}
		else
		{
			axis._scaleModel._internalSetRange(new List<double>
			{
				rect.Left,
				rect.right - rect.width * 0.5
			});
		}
	}

	protected override IRectangle ArrangeVerticalAxisViews(IAxisLabelMeasure axis, IRenderSurface surface, IRectangle availableRect, IRenderState state, IRectangle axisRect, IRectangle plotRect, IRectangle contentRect, IAxisLabelMeasure otherAxis)
	{
		if (!axis._isMirror())
		{
			return base.ArrangeVerticalAxisViews(axis, surface, availableRect, state, axisRect, plotRect, contentRect, otherAxis);
		}
		// This method lays out a mirrored axis inside half of the plot width, and each pass
		// measures and lays the axis out again. The line height is capped at the suggested height,
		// and a forced height replaces it.
		double top = contentRect.Top;
		double halfWidth = plotRect.width * 0.5;
		double left = plotRect.Left;
		GrapeCity.DataVisualization.Options.Position viewPosition = axis.getViewPosition();
		double count = axis._getLayoutCount();
		bool? isForward = axis._getIsForwardDirection();
		GrapeCity.DataVisualization.Options.Position labelPosition = axis.getLabelPosition();
		double bottom = contentRect.bottom;
		double lineHeight = 0.0;
		double labelHeight = 0.0;
		double? origin = axis._getAcutalOrigin();
		bool hasOtherSide = axis._hasOtherSide();
		// A forward axis starts at the midpoint of the plot, which puts it in the right half.
		if (isForward.GetValueOrDefault())
		{
			left = plotRect.Left + halfWidth;
		}
		for (int index = 0; index < count; index++)
		{
			double suggestHeight = axis._getSuggestHeight(availableRect.height);
			IAxisSizeView size = axis._measure(surface, new RegionSize(halfWidth, suggestHeight));
			if (hasOtherSide)
			{
				lineHeight = ((size._linesSize.height > suggestHeight) ? suggestHeight : size._linesSize.height);
				labelHeight = size._lablesSize.height;
			}
			else
			{
				lineHeight = ((size.Size.height > suggestHeight) ? suggestHeight : size.Size.height);
			}
			double? forceHeight = axis._getForceHeight(availableRect.height);
			if (forceHeight.HasValue)
			{
				forceHeight = axis._getForceHeight(availableRect.height);
				lineHeight = forceHeight.Value;
			}
			double y = top;
			// Without an origin, End places the line at the content bottom and Start places it
			// just above the content top. Any other position collapses the line to a height of 1.
			// With an origin and another axis, the origin is mapped through that axis's scale,
			// falling back to the content edges when the mapping yields no value. If there is an
			// origin but no other axis, y stays at the top.
			if (!origin.HasValue)
			{
				if (viewPosition == GrapeCity.DataVisualization.Options.Position.End)
				{
					y = bottom;
				}
				else if (viewPosition == GrapeCity.DataVisualization.Options.Position.Start)
				{
					y = top - lineHeight;
				}
				else
				{
					lineHeight = 1.0;
				}
			}
			else if (otherAxis != null)
			{
				double? originValue = otherAxis._scaleModel._value(origin);
				if (viewPosition == GrapeCity.DataVisualization.Options.Position.End)
				{
					y = (originValue.HasValue ? originValue.Value : bottom);
				}
				else if (viewPosition == GrapeCity.DataVisualization.Options.Position.Start)
				{
					y = (originValue.HasValue ? (originValue.Value - lineHeight) : (top - lineHeight));
				}
				else
				{
					lineHeight = 1.0;
				}
			}
			Rectangle lineRect = new Rectangle(left, y, halfWidth, lineHeight);
			// The half-width content rectangle and the other-side label rectangle are published on
			// the shared state only while _layout runs and are cleared afterwards, so later axes
			// do not pick up stale values.
			state._lineCartesianCoordinateSystemContent = new Rectangle(left, plotRect.Top, halfWidth, contentRect.height);
			if (hasOtherSide)
			{
				double labelTop = top;
				if (labelPosition == GrapeCity.DataVisualization.Options.Position.Start)
				{
					labelTop = top - labelHeight;
				}
				else if (labelPosition == GrapeCity.DataVisualization.Options.Position.End)
				{
					labelTop = bottom;
				}
				state._otherSideRect = new Rectangle(left, labelTop, halfWidth, labelHeight);
				axis._layout(surface, lineRect, state);
				state._otherSideRect = null;
			}
			else
			{
				axis._layout(surface, lineRect, state);
			}
			state._lineCartesianCoordinateSystemContent = null;
			// The loop stops after the last allowed pass (count is a double, so the comparison
			// uses count - 1.0) or as soon as the labels no longer overlap. Otherwise the next
			// pass retries with a changed label angle, negated for forward axes.
			if (index == count - 1.0 || !axis._isLabelViewsOverlapped())
			{
				break;
			}
			isForward = axis._getIsForwardDirection();
			if (isForward.GetValueOrDefault())
			{
				axis._autoAngle = -axis._autoChangeAngle();
			}
			else
			{
				axis._autoAngle = axis._autoChangeAngle();
			}
		}
		// axisRect is returned unchanged, because this path positions the axis only through
		// _layout.
		return axisRect;
	}

	protected override IRectangle ArrangeHorizontalAxisViews(IAxisLabelMeasure axis, IRenderSurface surface, IRectangle availableRect, IRenderState state, IRectangle axisRect, IRectangle plotRect, IRectangle contentRect, IAxisLabelMeasure otherAxis)
	{
		// This path applies only when the vertical axis is mirrored. The measured heights are used
		// as widths, so the line runs vertically at the split between the two plot halves.
		if (otherAxis == null || !otherAxis._isMirror())
		{
			return base.ArrangeHorizontalAxisViews(axis, surface, availableRect, state, axisRect, plotRect, contentRect, otherAxis);
		}
		double left = axisRect.Left;
		double right = axisRect.right;
		GrapeCity.DataVisualization.Options.Position labelPosition = axis.getLabelPosition();
		GrapeCity.DataVisualization.Options.Position viewPosition = axis.getViewPosition();
		double lineWidth = 0.0;
		double labelWidth = 0.0;
		bool hasOtherSide = axis._hasOtherSide();
		double suggestWidth = axis._getSuggestWidth(availableRect.width);
		IAxisSizeView size = axis._measure(surface, new RegionSize(suggestWidth, plotRect.height));
		if (hasOtherSide)
		{
			lineWidth = ((size._linesSize.height > suggestWidth) ? suggestWidth : size._linesSize.height);
			labelWidth = size._lablesSize.height;
		}
		else
		{
			lineWidth = ((size.Size.height > suggestWidth) ? suggestWidth : size.Size.height);
		}
		double? forceWidth = axis._getForceWidth(availableRect.width);
		if (forceWidth.HasValue)
		{
			forceWidth = axis._getForceWidth(availableRect.width);
			lineWidth = forceWidth.Value;
		}
		// The midpoint of the content width marks where the two halves meet. Start shifts the line
		// left by its own width, End keeps it at the midpoint, and any other position uses a width
		// of 1.
		double x = plotRect.Left + contentRect.width * 0.5;
		if (viewPosition == GrapeCity.DataVisualization.Options.Position.Start)
		{
			x -= lineWidth;
		}
		else if (viewPosition != GrapeCity.DataVisualization.Options.Position.End)
		{
			lineWidth = 1.0;
		}
		Rectangle lineRect = new Rectangle(x, plotRect.Top, plotRect.height, lineWidth);
		state._lineCartesianCoordinateSystemContent = new Rectangle(plotRect.Left, plotRect.Top, contentRect.width, plotRect.height);
		if (hasOtherSide)
		{
			double labelLeft = left;
			if (labelPosition == GrapeCity.DataVisualization.Options.Position.Start)
			{
				labelLeft = left - labelWidth;
			}
			else if (labelPosition == GrapeCity.DataVisualization.Options.Position.End)
			{
				labelLeft = right;
			}
			state._otherSideRect = new Rectangle(labelLeft, plotRect.Top, plotRect.height, labelWidth);
			axis._layout(surface, lineRect, state);
			state._otherSideRect = null;
		}
		else
		{
			axis._layout(surface, lineRect, state);
		}
		state._lineCartesianCoordinateSystemContent = null;
		// axisRect grows by the label width on the side where the labels sit. For example, if Left
		// is 50, right is 60 and labelWidth is 20 with End, right becomes 80 and the width becomes
		// 30.
		if (hasOtherSide)
		{
			if (labelPosition == GrapeCity.DataVisualization.Options.Position.End)
			{
				right += labelWidth;
			}
			else if (labelPosition == GrapeCity.DataVisualization.Options.Position.Start)
			{
				left -= labelWidth;
			}
		}
		axisRect.Left = left;
		axisRect.width = right - left;
		return axisRect;
	}
}
