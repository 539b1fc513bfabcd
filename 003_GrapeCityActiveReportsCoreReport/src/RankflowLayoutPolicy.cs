/*
 * Lays out a rankflow plot inside a given rectangle. It measures the plot and derives one shared
 * cell size for every node from the measured node and title sizes and the option width and height.
 * It then sizes the head, left and right rank labels and works out row and column spacing, either
 * fixed by options or spread to fill the rectangle. Finally it positions the plot title, the
 * category titles, the nodes, the flows and their rank labels. A node's vertical position comes
 * from a linear mapping of its value between two reference values onto two reference y
 * coordinates, done by _getCrossPosition. The size objects are changed in place by the first
 * traversal, so that pass must run before the spacing math reads their widths.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// The class has no instance fields, so the shared _defaultLayoutPolicy instance can serve
	/// every plot.
	/// </summary>
	internal class RankflowLayoutPolicy : IRankflowLayouter
	{
		/// <summary>
		/// _defaultLayoutPolicy
		/// </summary>
		public static readonly RankflowLayoutPolicy _defaultLayoutPolicy = new RankflowLayoutPolicy();

		/// <summary>
		/// _layoutRankflowPlotView
		/// </summary>
		public void _layoutRankflowPlotView(IRenderSurface context, IRectangle rectangle, IRenderState platformContext, IRankflowPlotView plot)
		{
			// The option may be null, and every read of it below uses ?., so a missing option
			// falls back to measured or computed values.
			RankflowOption option = ((IRankflowPlotDataModel)plot._getDefinition())._getRankflowOption();
			IParallelPlotDataModel dataModel = plot._getParallelPlotDataModel();
			ICategoryValue[] viewpointValues = dataModel._getCategoryValues();
			int count = viewpointValues.Length;
			// Layout happens only when the category count exceeds a loader-supplied threshold;
			// otherwise nothing is positioned.
			if (count > ChartDataLoader.GetIntValue(1))
			{
				int seriesCount = dataModel._getSeriesList().Length;
				System.Nullable<double> width = option?.width;
				System.Nullable<double> height = option?.height;
				// The plot is measured against the full rectangle size; any measured size may be
				// null and is then read as the loader's zero-index value below.
				IRankflowMeasure viewInfo = plot._measure(context, new RegionSize(rectangle.width, rectangle.height));
				ISize defaultFlowSize = new RegionSize(ChartDataLoader.GetDoubleValue(87), ChartDataLoader.GetDoubleValue(87));

				// The cell width is the largest of the measured widths and the option width, so
				// the option width can only widen a cell. For example, a node width of 40, a flow
				// title width of 60 and an option width of 50 give 60.
				if (viewInfo._maxNodeSize != null || viewInfo._maxFlowTitleSize != null || viewInfo._maxCategoryTitleSize != null || width != null)
				{
					defaultFlowSize.width = MathHelper.max(
						viewInfo._maxNodeSize != null ? viewInfo._maxNodeSize.width : ChartDataLoader.GetDoubleValue(0),
						viewInfo._maxFlowTitleSize != null ? viewInfo._maxFlowTitleSize.width : ChartDataLoader.GetDoubleValue(0),
						viewInfo._maxCategoryTitleSize != null ? viewInfo._maxCategoryTitleSize.width : ChartDataLoader.GetDoubleValue(0),
						width != null ? (double)width.Value : ChartDataLoader.GetDoubleValue(0));
				}

				if (viewInfo._maxNodeSize != null || viewInfo._maxFlowTitleSize != null)
				{
					defaultFlowSize.height = MathHelper.larger(
						viewInfo._maxNodeSize != null ? viewInfo._maxNodeSize.height : ChartDataLoader.GetDoubleValue(0),
						viewInfo._maxFlowTitleSize != null ? viewInfo._maxFlowTitleSize.height : ChartDataLoader.GetDoubleValue(0));
				}

				// An explicit option height overrides the measured height, even when it is
				// smaller.
				if (height != null)
				{
					defaultFlowSize.height = (double)height.Value;
				}

				// These three label sizes take the flow height; their widths are only seeds, which
				// _layoutRankFlowView rewrites during the first traversal.
				ISize categorySize = new RegionSize(
					viewInfo._maxHeadRankSize != null ? viewInfo._maxHeadRankSize.width : ChartDataLoader.GetDoubleValue(0),
					defaultFlowSize.height);
				ISize leftRankFlowSize = new RegionSize(
					viewInfo._maxLeftRankSize != null ? viewInfo._maxLeftRankSize.width : ChartDataLoader.GetDoubleValue(0),
					defaultFlowSize.height);
				ISize rightRankFlowSize = new RegionSize(
					viewInfo._maxRightRankSize != null ? viewInfo._maxRightRankSize.width : ChartDataLoader.GetDoubleValue(0),
					defaultFlowSize.height);
				// flowSize is a separate object, so narrowing it to a title maxWidth leaves
				// defaultFlowSize, which the node cells use, unchanged.
				ISize flowSize = viewInfo._maxFlowTitleSize != null
					? new RegionSize(defaultFlowSize.width, defaultFlowSize.height)
					: new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));

				// Sizing pass: it changes the shared categorySize, leftRankFlowSize,
				// rightRankFlowSize and flowSize objects in place, and those same objects are
				// later used for every flow's labels.
				plot._traverseRankflowFlowView<CancelableIndexArgs>((IRankflowSeriesView flowView, CancelableIndexArgs args) =>
				{
					IRankflowTextView flowHeadView = flowView._getFlowHeadRankView();
					if (flowHeadView != null)
					{
						_layoutRankFlowView(categorySize, flowHeadView._getTextOption(), ChartDataLoader.GetIntValue(1) != 0);
					}
					IRankflowTextView flowTitleView = flowView._getFlowTitleView();
					if (flowTitleView != null)
					{
						RankflowPlotConfig titleFlowTextOption = flowTitleView._getTextOption();
						System.Nullable<double> titleFlowMaxWidth = titleFlowTextOption?.maxWidth;
						// The flow title width can only shrink here, never grow.
						if (titleFlowMaxWidth != null && flowSize.width > titleFlowMaxWidth)
						{
							flowSize.width = (double)titleFlowMaxWidth.Value;
						}
					}
					IRankflowTextView flowLeftRankView = flowView._getFlowLeftRankView();
					if (flowLeftRankView != null)
					{
						_layoutRankFlowView(leftRankFlowSize, flowLeftRankView._getTextOption(), ChartDataLoader.GetIntValue(0) != 0);
					}
					IRankflowTextView flowRightRankView = flowView._getFlowRightRankView();
					if (flowRightRankView != null)
					{
						_layoutRankFlowView(rightRankFlowSize, flowRightRankView._getTextOption(), ChartDataLoader.GetIntValue(0) != 0);
					}
					args._cancel = ChartDataLoader.GetIntValue(1) != 0;
				}, new CancelableIndexArgs());

				// The top band is as tall as the taller of the plot title and the category titles,
				// and both are given that height.
				double titleHeight = MathHelper.larger(
					viewInfo._titleSize != null ? viewInfo._titleSize.height : ChartDataLoader.GetDoubleValue(0),
					viewInfo._maxCategoryTitleSize != null ? viewInfo._maxCategoryTitleSize.height : ChartDataLoader.GetDoubleValue(0));
				RegionSize categoryTitleSize = new RegionSize(defaultFlowSize.width, titleHeight);
				RegionSize titleSize = new RegionSize(viewInfo._titleSize != null ? viewInfo._titleSize.width : ChartDataLoader.GetDoubleValue(0), titleHeight);

				// When a head rank column or flow titles exist, the title spans both columns, so
				// its width follows those columns instead of its own measurement.
				if (viewInfo._maxHeadRankSize != null || viewInfo._maxFlowTitleSize != null)
				{
					titleSize.width = categorySize.width + flowSize.width;
				}

				System.Nullable<double> rowSpace = option?.rowSpace;
				System.Nullable<double> separateSpace = option?.separationSpace;
				System.Nullable<double> columnSpace = option?.columnSpace;
				// Without rowSpace, the height left after the title band and all flow rows is
				// split among the gaps. For example, a height of 400, a title band of 40 and 4
				// rows of 30 leave 240, which is divided by 4 plus a loader-supplied count.
				double rowSpan = rowSpace != null
					? (double)rowSpace.Value
					: (rectangle.height - titleHeight - defaultFlowSize.height * seriesCount) / (seriesCount + ChartDataLoader.GetIntValue(1));
				double separateSpan = separateSpace != null ? (double)separateSpace.Value : ChartDataLoader.GetDoubleValue(37);
				double rankGap = defaultFlowSize.height / ChartDataLoader.GetDoubleValue(16);
				// The flow area starts one row gap below the title band. A bottom gap of the same
				// size is reserved only when the spacing is automatic.
				double scaleHeight = titleHeight + rowSpan;
				double scaleBottom = rowSpace != null ? ChartDataLoader.GetDoubleValue(0) : rowSpan;
				// The right gap exists only when right rank labels have width.
				double rightGap = rightRankFlowSize.width > ChartDataLoader.GetDoubleValue(0) ? rightRankFlowSize.width + rankGap : ChartDataLoader.GetDoubleValue(0);
				// leftWidth adds up the left columns: the title column plus the separation space,
				// then the left rank column plus rankGap. For example, a title width of 100 and a
				// left rank width of 20 give 100 + separateSpan + 20 + rankGap.
				double leftWidth = ChartDataLoader.GetDoubleValue(0);
				if (titleSize.width > ChartDataLoader.GetDoubleValue(0))
				{
					leftWidth += titleSize.width;
					leftWidth += separateSpan;
				}
				if (leftRankFlowSize.width > ChartDataLoader.GetDoubleValue(0))
				{
					leftWidth += leftRankFlowSize.width + rankGap;
				}
				// With columnSpace, the total width is built from the content and can differ from
				// rectangle.width; without it, the content fills the rectangle.
				double middleWidth = columnSpace != null
					? leftWidth + (double)columnSpace.Value * (viewpointValues.Length - ChartDataLoader.GetIntValue(1)) + viewpointValues.Length * defaultFlowSize.width + rightGap
					: rectangle.width;
				double middleHeight = rowSpace != null ? titleHeight + seriesCount * (double)rowSpace.Value + seriesCount * defaultFlowSize.height : rectangle.height;
				// The flow area leaves out the left columns, the right gap, the top band and the
				// bottom gap.
				Rectangle flowViewsRectangle = new Rectangle(rectangle.left + leftWidth, rectangle.top + scaleHeight, middleWidth - leftWidth - rightGap, middleHeight - scaleHeight - scaleBottom);
				// Automatic column spacing spreads the leftover width across the gaps between
				// columns. The equality branch keeps the divisor viewpointValues.Length minus the
				// loader value away from zero.
				double flowViewsSpace = columnSpace != null ? (double)columnSpace.Value
					: (viewpointValues.Length == ChartDataLoader.GetIntValue(1)
						? ChartDataLoader.GetDoubleValue(0)
						: (flowViewsRectangle.width - viewpointValues.Length * defaultFlowSize.width) / (viewpointValues.Length - ChartDataLoader.GetIntValue(1)));

				IRankflowTextView titleView = plot._getRankflowTitleView();
				if (titleView != null)
				{
					Rectangle titleViewRectangle = new Rectangle(rectangle.left, rectangle.top, titleSize.width, titleSize.height);
					titleView._layout(context, titleViewRectangle, platformContext);
				}

				// Category titles start at the flow area's left edge and are as wide as a node
				// cell, so with the column-space step each title sits over its own node column.
				Rectangle categoryViewRectangle = new Rectangle(
					flowViewsRectangle.left, rectangle.top, categoryTitleSize.width, categoryTitleSize.height);

				plot._traverseRankflowCategoryTitleView<CancelableIndexArgs>((IRankflowTextView categoryTitleView, CancelableIndexArgs args) =>
				{
					categoryTitleView._layout(context, categoryViewRectangle, platformContext);
					categoryViewRectangle.left = categoryViewRectangle.right + flowViewsSpace;
					args._index = args._index + ChartDataLoader.GetDoubleValue(1);
				}, new CancelableIndexArgs());

				// cross coordinate
				Rectangle flowViewsCrossRectangle = new Rectangle(rectangle.left, flowViewsRectangle.top, middleWidth, flowViewsRectangle.height);
				// Two reference y coordinates, paired with crossValues, form the linear scale used
				// for node placement.
				List<double> crossRects = new List<double>();
				// For series counts up to the loader threshold, the second reference is one row
				// pitch below the first; otherwise the references span the flow area, inset by
				// rankGap at the top and bottom.
				if (seriesCount <= ChartDataLoader.GetIntValue(1))
				{
					crossRects.Add(flowViewsCrossRectangle.top + defaultFlowSize.height / ChartDataLoader.GetDoubleValue(16));
					crossRects.Add(flowViewsCrossRectangle.top + defaultFlowSize.height / ChartDataLoader.GetDoubleValue(16) + rowSpan + defaultFlowSize.height);
				}
				else
				{
					crossRects.Add(flowViewsCrossRectangle.top + defaultFlowSize.height / ChartDataLoader.GetDoubleValue(16));
					crossRects.Add(flowViewsCrossRectangle.bottom - defaultFlowSize.height / ChartDataLoader.GetDoubleValue(16));
				}

				// With more series, the first reference value maps to the top anchor and
				// seriesCount maps to the bottom anchor, so the rank values in between are spaced
				// evenly.
				List<double> crossValues = new List<double>();
				if (seriesCount <= ChartDataLoader.GetIntValue(1))
				{
					crossValues.Add(ChartDataLoader.GetDoubleValue(1));
					crossValues.Add(ChartDataLoader.GetDoubleValue(16));
				}
				else
				{
					crossValues.Add(ChartDataLoader.GetDoubleValue(1));
					crossValues.Add((double)seriesCount);
				}

				// Placement pass: it gives each flow's nodes their rectangles, lays out the flow,
				// then places its labels in row args._index, which goes up by one for each flow.
				plot._traverseRankflowFlowView<IEventState>((IRankflowSeriesView flowView, IEventState args) =>
				{
					flowView._traverseNodeView<IEventState>((IRankflowNode nodeView, IEventState nodeArgs) =>
					{
						System.Nullable<double> nodeCrossValue = nodeView._getValue()._value();
						// Missing or NaN values give null, and those nodes get no rectangle and no
						// layout.
						System.Nullable<double> nodeValue = _getCrossPosition(crossRects, crossValues, nodeCrossValue);

						if (nodeValue != null)
						{
							int categoryIndex = ArrayExtensions.indexOf<ICategoryValue>(viewpointValues, nodeView._getCategoryValue());
							double x = flowViewsRectangle.left + (defaultFlowSize.width + flowViewsSpace) * categoryIndex;
							// Subtracting the same offset that was added to the anchors means a
							// node at the first reference value has its top exactly at the flow
							// area's top.
							double y = nodeValue.Value - defaultFlowSize.height / ChartDataLoader.GetDoubleValue(16);
							nodeView._setRectangle(new Rectangle(x, y, defaultFlowSize.width, defaultFlowSize.height));
							nodeView._layout(context, platformContext);
						}
					}, null);
					flowView._layout(context, flowViewsCrossRectangle, platformContext);

					double rowGap = rowSpan + defaultFlowSize.height;
					// The row top is the flow index times the row pitch. For example, with rowSpan
					// 20, a height of 30 and index 2, the top is the area top plus 100.
					double flowTitleTop = flowViewsCrossRectangle.top + rowGap * args._index;
					IRankflowTextView flowHeadView = flowView._getFlowHeadRankView();
					if (flowHeadView != null)
					{
						var viewRectangle = new Rectangle(flowViewsCrossRectangle.left, flowTitleTop, categorySize.width, categorySize.height);
						flowHeadView._layout(context, viewRectangle, platformContext);
					}

					IRankflowTextView flowTitleView = flowView._getFlowTitleView();
					if (flowTitleView != null)
					{
						var viewRectangle = new Rectangle(flowViewsCrossRectangle.left + categorySize.width, flowTitleTop, flowSize.width, flowSize.height);
						flowTitleView._layout(context, viewRectangle, platformContext);
					}

					IRankflowTextView flowLeftView = flowView._getFlowLeftRankView();
					if (flowLeftView != null)
					{
						// The left rank label ends rankGap before the flow area's left edge.
						var viewRectangle = new Rectangle(flowViewsRectangle.left - rankGap - leftRankFlowSize.width, flowTitleTop, leftRankFlowSize.width, leftRankFlowSize.height);
						flowLeftView._layout(context, viewRectangle, platformContext);
					}

					IRankflowTextView flowRightView = flowView._getFlowRightRankView();
					if (flowRightView != null)
					{
						// The right rank label sits against the right edge of the cross rectangle,
						// inside the rightGap that middleWidth includes.
						var viewRectangle = new Rectangle(flowViewsCrossRectangle.right - rightRankFlowSize.width, flowTitleTop, rightRankFlowSize.width, rightRankFlowSize.height);
						flowRightView._layout(context, viewRectangle, platformContext);
					}
					args._index = args._index + ChartDataLoader.GetDoubleValue(1);
				}, new CancelableIndexArgs());
			}
		}

		/// <summary>
		/// This is linear interpolation: the "values" list holds the y anchors and the "positions"
		/// list holds the matching data values. For example, anchors 100 and 300 with values 1 and
		/// 5 map the value 3 to 100 + (200 / 4) × 2 = 200. When both data values are equal, it
		/// returns a fixed fraction of the way between the anchors.
		/// </summary>
		private double? _getCrossPosition(List<double> values, List<double> positions, double? crossValue)
		{
			if (crossValue == null || Double.IsNaN((double)crossValue))
			{
				return null;
			}
			double firstPos = values[ChartDataLoader.GetIntValue(0)];
			double left = positions[ChartDataLoader.GetIntValue(0)];
			double lastPos = values[ChartDataLoader.GetIntValue(1)];
			double right = positions[ChartDataLoader.GetIntValue(1)];
			if (right == left)
			{
				return (lastPos - firstPos) / ChartDataLoader.GetDoubleValue(16) + firstPos;
			}
			return (lastPos - firstPos) / (right - left) * ((double)crossValue - left) + firstPos;
		}

		/// <summary>
		/// This sets size.width in place. On the head path, the width is a loader multiple of the
		/// larger of the height and a loader minimum; textOption.width then replaces it, and
		/// maxWidth caps it. On the other path, the width is the larger of the height and the
		/// minimum, capped by maxWidth, and textOption.width is ignored.
		/// </summary>
		private void _layoutRankFlowView(ISize size, RankflowPlotConfig textOption, bool isHeadRank)
		{
			double? textWidth = textOption?.width;
			double? maxWidth = textOption?.maxWidth;
			if (isHeadRank)
			{
				size.width = ChartDataLoader.GetDoubleValue(16) * MathHelper.larger(size.height, ChartDataLoader.GetDoubleValue(87));
				if (textWidth != null)
				{
					size.width = (double)textWidth.Value;
				}
				if (maxWidth != null && size.width > (double)maxWidth)
				{
					size.width = (double)maxWidth.Value;
				}
				return;
			}
			size.width = MathHelper.larger(size.height, ChartDataLoader.GetDoubleValue(87));
			if (maxWidth != null && size.width > maxWidth)
			{
				size.width = (double)maxWidth.Value;
			}
		}
	}
}
