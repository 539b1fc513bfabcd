/*
 * Lays out a parallel-coordinates plot in which the collected category line axes stand side by
 * side across the plot width. CreateCoordinateSystem gathers the axes and reads the title options,
 * then MeasurePlotRect sizes the plot. Room is reserved for the outer titles, the tick-label
 * overhang and the title band, minimum sizes are applied and the axes and titles are measured
 * again. Each axis and its title are then placed at the even spacing from GetAxisSpacing. The
 * render state's overlap flag and content rectangle are set only around the axis layout.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ParallelAxisLayout: RelativeSizeCalculator
	{
		/// <summary>
		/// Divides the rectangle width by the axis count less GetIntValue(1).
		/// CreateCoordinateSystem reaches this only when the count exceeds that same GetIntValue(1)
		/// call.
		/// </summary>
		double GetAxisSpacing(IRectangle rect, List<ICategoryAxisLineView> axes)
		{
			return rect.width / (axes.Count - ChartDataLoader.GetIntValue(1));
		}

		/// <summary>
		/// Axes and titles are measured in several passes. The last pass uses the final widths, so
		/// the stored measurements match the returned rectangle.
		/// </summary>
		IRectangle MeasurePlotRect(IRectangle bounds, IRenderSurface surface, List<ICategoryAxisLineView> axes, GrapeCity.DataVisualization.Options.TitlePosition titlePosition, double titleGap, IRectangle marginRect, ISize minSize)
		{
			int count = axes.Count;
			IRectangle plotRect = bounds.clone();
			IAxisSizeView firstSize = ArrayExtensions.Get<ICategoryAxisLineView>(axes, ChartDataLoader.GetIntValue(0))._measure(surface, new RegionSize(bounds.width, bounds.height));
			IAxisSizeView lastSize = ArrayExtensions.Get<ICategoryAxisLineView>(axes, count - ChartDataLoader.GetIntValue(1))._measure(surface, new RegionSize(bounds.width, bounds.height));
			// Only a share of the first title's width, divided by GetDoubleValue(16), is reserved
			// on the left. The right side takes the larger of that share of the last title and the
			// last axis's label plus line height. That height counts as horizontal extent because
			// each axis is laid out in a rectangle with width and height swapped.
			double leftSpace = firstSize._titleSize.width / ChartDataLoader.GetDoubleValue(16);
			double rightSpace = MathHelper.larger(lastSize._titleSize.width / ChartDataLoader.GetDoubleValue(16), lastSize._lablesSize.height + lastSize._linesSize.height);
			plotRect.Left = bounds.Left + leftSpace;
			plotRect.width = bounds.width - leftSpace - rightSpace;
			// The plot keeps at least bounds.width times GetDoubleValue(34). Extra width comes
			// from the right margin first and only the shortfall from the left.
			double minWidth = bounds.width * ChartDataLoader.GetDoubleValue(34);
			if (plotRect.width < minWidth)
			{
				double missingWidth = minWidth - plotRect.width;
				double freeRight = bounds.right - plotRect.right;
				// Example: bounds 0 to 100, plot 30 to 40, minWidth 25. Missing is 15 and free
				// right is 60, so the plot becomes 30 to 55.
				if (freeRight > missingWidth)
				{
					plotRect.width = minWidth;
				}
				else
				{
					plotRect.width = minWidth;
					plotRect.Left -= missingWidth - freeRight;
				}
			}

			double spacing = GetAxisSpacing(plotRect, axes);
			double titleHeight = ChartDataLoader.GetDoubleValue(0);
			double topOverhang = ChartDataLoader.GetDoubleValue(0);
			double bottomOverhang = ChartDataLoader.GetDoubleValue(0);
			for (int index = ChartDataLoader.GetIntValue(0); index < count; index += ChartDataLoader.GetIntValue(1))
			{
				ICategoryAxisLineView axis = ArrayExtensions.Get<ICategoryAxisLineView>(axes, index);
				// The last axis gets everything from the plot's right edge to bounds.right rather
				// than one spacing.
				double axisWidth = index == count - ChartDataLoader.GetIntValue(1) ? bounds.right - plotRect.right : spacing;
				IAxisSizeView axisSize = axis._measure(surface, new RegionSize(axisWidth, bounds.height));
				IAxisTitleView titleView = axis._titleView();
				if (titleView != null)
				{
					// The first title may also use the left margin, and the last title the right
					// margin, plus spacing divided by GetDoubleValue(16). Inner titles use the
					// height already measured in axisSize.
					if (index == 0)
					{
						ISize available = new RegionSize(plotRect.Left - bounds.Left + spacing / ChartDataLoader.GetDoubleValue(16), bounds.height);
						IMeasureInfo titleMeasure = titleView._measure(surface, available);
						titleHeight = MathHelper.larger(titleHeight, titleMeasure.Size.height);
					}
					else if (index == count - ChartDataLoader.GetIntValue(1))
					{
						ISize available = new RegionSize(bounds.right - plotRect.right + spacing / ChartDataLoader.GetDoubleValue(16), bounds.height);
						IMeasureInfo titleMeasure = titleView._measure(surface, available);
						titleHeight = MathHelper.larger(titleHeight, titleMeasure.Size.height);
					}
					else
					{
						titleHeight = MathHelper.larger(titleHeight, axisSize._titleSize.height);
					}
				}

				List<TickLabelView> labels = axis._majorTickLabelViews();
				int labelCount = labels.Count;
				GrapeCity.DataVisualization.Options.AxisPosition? labelPosition = axis._labels();
				// Overhang counts only for axes with tick labels whose position differs from the
				// AxisPosition cast from GetIntValue(0). A null position differs, so it counts.
				if (labelCount > ChartDataLoader.GetIntValue(0))
				{
					GrapeCity.DataVisualization.Options.AxisPosition excludedPosition = (GrapeCity.DataVisualization.Options.AxisPosition)ChartDataLoader.GetIntValue(0);
					if (labelPosition != excludedPosition)
					{
						double? correctAngle = axis._getCorrectAngle();
						double angle = correctAngle.HasValue ? axis._getCorrectAngle().Value : ChartDataLoader.GetDoubleValue(0);
						bool reversed = axis._scaleModel._getReversed();
						// If the label position equals GetIntValue(3), outside is GetIntValue(0)
						// != 0. Otherwise outside holds only when axis._position() equals
						// GetIntValue(1). A null position is read as its default.
						bool outside = ((int)labelPosition.GetValueOrDefault() == ChartDataLoader.GetIntValue(3) ? ChartDataLoader.GetIntValue(0) : (int)axis._position() == ChartDataLoader.GetIntValue(1) ? 1 : 0) != 0;
						// The top-end label is the last tick label, or the first when the scale is
						// reversed. The bottom label is the opposite one.
						TickLabelView topLabel = reversed ? ArrayExtensions.Get<TickLabelView>(labels, ChartDataLoader.GetIntValue(0)) : ArrayExtensions.Get<TickLabelView>(labels, labelCount - ChartDataLoader.GetIntValue(1));
						TickLabelView bottomLabel = reversed ? ArrayExtensions.Get<TickLabelView>(labels, labelCount - ChartDataLoader.GetIntValue(1)) : ArrayExtensions.Get<TickLabelView>(labels, ChartDataLoader.GetIntValue(0));
						ISize topLabelSize = axis._measureLabelSize(surface, new RegionSize(axisWidth, bounds.height), topLabel);
						ISize bottomLabelSize = axis._measureLabelSize(surface, new RegionSize(axisWidth, bounds.height), bottomLabel);
						if (angle == ChartDataLoader.GetDoubleValue(0))
						{
							topOverhang = MathHelper.larger(topOverhang, topLabelSize.height / ChartDataLoader.GetDoubleValue(16));
							bottomOverhang = MathHelper.larger(bottomOverhang, bottomLabelSize.height / ChartDataLoader.GetDoubleValue(16));
						}
						else if (angle >= ChartDataLoader.GetDoubleValue(18) || angle <= ChartDataLoader.GetDoubleValue(91))
						{
							topOverhang = MathHelper.larger(topOverhang, topLabelSize.width / ChartDataLoader.GetDoubleValue(16));
							bottomOverhang = MathHelper.larger(bottomOverhang, bottomLabelSize.width / ChartDataLoader.GetDoubleValue(16));
						}
						else
						{
							topOverhang = MathHelper.larger(topOverhang, angle > ChartDataLoader.GetDoubleValue(0) == outside ? MathHelper.sin(MathHelpers._degreeToRadian(MathHelper.abs(angle))) * topLabelSize.width : MathHelper.cos(MathHelpers._degreeToRadian(MathHelper.abs(angle))) * topLabelSize.height);
							bottomOverhang = MathHelper.larger(bottomOverhang, angle > ChartDataLoader.GetDoubleValue(0) == outside ? MathHelper.cos(MathHelpers._degreeToRadian(MathHelper.abs(angle))) * bottomLabelSize.height : MathHelper.sin(MathHelpers._degreeToRadian(MathHelper.abs(angle))) * bottomLabelSize.width);
						}
					}
				}
			}

			// The title band is titleHeight plus GetDoubleValue(30) on the titlePosition side. The
			// other edge reserves only its label overhang, and the height stays at least
			// bounds.height times GetDoubleValue(34).
			double titleSpacing = ChartDataLoader.GetDoubleValue(30);
			double minHeight = bounds.height * ChartDataLoader.GetDoubleValue(34);
			if (titlePosition == GrapeCity.DataVisualization.Options.TitlePosition.Top)
			{
				double titleSpace = titleHeight + titleSpacing;
				double bottomSpace = bottomOverhang;
				plotRect.Top += titleSpace;
				plotRect.height -= titleSpace;
				plotRect.height -= bottomSpace;
				if (plotRect.height < minHeight)
				{
					double missingHeight = minHeight - plotRect.height;
					plotRect.height = minHeight;
					// Growing back upward stops at bounds.Top, so the plot may then run into its
					// reserved bottom space.
					plotRect.Top = MathHelper.larger(bounds.Top, plotRect.Top - missingHeight);
				}
			}
			else
			{
				double topSpace = topOverhang;
				double titleSpace = titleHeight + titleSpacing;
				plotRect.Top += topSpace;
				plotRect.height -= topSpace;
				plotRect.height -= titleSpace;
				if (plotRect.height < minHeight)
				{
					plotRect.height = minHeight;
					// With bottom titles, extra height grows downward. The plot moves up only by
					// the part past bounds.bottom.
					if (plotRect.bottom > bounds.bottom)
					{
						double overflow = plotRect.bottom - bounds.bottom;
						plotRect.Top -= overflow;
					}
				}
			}

			// A margin rectangle from the render state takes precedence, and minSize applies only
			// when there is none.
			if (marginRect != null)
			{
				ClampRect(plotRect, marginRect);
			}
			else if (minSize != null)
			{
				EnsureMinSize(plotRect, minSize, bounds);
			}

			// If the width changed, every axis is measured again with the new spacing and the plot
			// height.
			double finalSpacing = GetAxisSpacing(plotRect, axes);
			if (finalSpacing != spacing)
			{
				for (int index = ChartDataLoader.GetIntValue(0); index < count; index += ChartDataLoader.GetIntValue(1))
				{
					ICategoryAxisLineView axis = ArrayExtensions.Get<ICategoryAxisLineView>(axes, index);
					double axisWidth = index == count - ChartDataLoader.GetIntValue(1) ? bounds.right - plotRect.right : finalSpacing;
					axis._measure(surface, new RegionSize(axisWidth, plotRect.height));
				}
			}

			for (int index = ChartDataLoader.GetIntValue(0); index < count; index += ChartDataLoader.GetIntValue(1))
			{
				IAxisTitleView titleView = ArrayExtensions.Get<ICategoryAxisLineView>(axes, index)._titleView();
				if (titleView != null)
				{
					// Titles get the space between the plot edge and the bounds edge on their
					// side, less titleGap, with the widths CreateCoordinateSystem uses.
					double availableHeight = titlePosition == GrapeCity.DataVisualization.Options.TitlePosition.Top ? plotRect.Top - bounds.Top - titleGap : bounds.bottom - plotRect.bottom - titleGap;
					if (index == 0)
					{
						titleView._measure(surface, new RegionSize(plotRect.Left - bounds.Left + finalSpacing / ChartDataLoader.GetDoubleValue(16), availableHeight));
					}
					else if (index == count - ChartDataLoader.GetIntValue(1))
					{
						titleView._measure(surface, new RegionSize(bounds.right - plotRect.right + finalSpacing / ChartDataLoader.GetDoubleValue(16), availableHeight));
					}
					else
					{
						titleView._measure(surface, new RegionSize(finalSpacing, availableHeight));
					}
				}
			}
			return plotRect;
		}

		/// <summary>
		/// Width grows leftward, clamped at bounds.Left, yet still gains the full shortfall.
		/// Example: bounds from 0, rect 5 to 25, minimum 30; Left becomes 0 and the rect spans 0 to
		/// 30.
		/// </summary>
		void EnsureMinSize(IRectangle rect, ISize minSize, IRectangle bounds)
		{
			double minWidth = minSize.width;
			if (rect.width < minWidth)
			{
				double missingWidth = minWidth - rect.width;
				rect.Left = MathHelper.larger(bounds.Left, rect.Left - missingWidth);
				rect.width += missingWidth;
			}
			double minHeight = minSize.height;
			// Height grows into free space below, and any shortfall moves Top up. Example: bottom
			// bound 100, rect 60 to 90, minimum 50; missing is 20 and free is 10, giving 50 to
			// 100.
			if (rect.height < minHeight)
			{
				double missingHeight = minHeight - rect.height;
				double freeBelow = bounds.bottom - rect.bottom;
				if (freeBelow >= missingHeight)
				{
					rect.height += missingHeight;
				}
				else
				{
					rect.Top -= missingHeight - freeBelow;
					rect.height += missingHeight;
				}
			}
		}

		protected override IPlotRects CreateCoordinateSystem(AxisSize view, IRenderSurface surface, IRenderState state, IRectangle bounds)
		{
			ParallelAxisLayout.AxisCollector collector = new ParallelAxisLayout.AxisCollector();
			collector.Axes = new List<ICategoryAxisLineView>();
			((IAxisContainerView)view)._traverseAxisView<IEventState>(new IViewVisitor<ICategoryAxisView, IEventState>(collector.CollectAxisView), null);
			// With too few axes nothing is measured or laid out, and a coordinate system with null
			// rectangles is returned.
			if (!(collector.Axes.Count > ChartDataLoader.GetIntValue(1)))
			{
				return new PlotCoordinateSystem(null, null);
			}

			// The flag is set from GetIntValue(1) here and reset from GetIntValue(0) at the end.
			// An exception in between leaves this value in place.
			state._checkOverlap = ChartDataLoader.GetIntValue(1) != 0;
			IParallelAxisOptionSource definition = (IParallelAxisOptionSource)view._getDefinition();
			ParallelAxisOption option = definition._getParallelAxisOption();
			// Without an option, titlePosition is the enum value of GetIntValue(0) and titleGap is
			// GetDoubleValue(30).
			GrapeCity.DataVisualization.Options.TitlePosition titlePosition = (GrapeCity.DataVisualization.Options.TitlePosition)(option != null ? (int)option.titlePosition : ChartDataLoader.GetIntValue(0));
			double titleGap;
			if (option != null && option.titleGap.HasValue)
			{
				titleGap = option.titleGap.Value;
			}
			else
			{
				titleGap = ChartDataLoader.GetDoubleValue(30);
			}

			ISize minSize = ComputeRelativeSize(bounds, definition._getPlotAreaOption().innerMinSize);
			IRectangle marginRect = state._plotsMarginRectangle;
			IRectangle plotRect = MeasurePlotRect(bounds, surface, collector.Axes, titlePosition, titleGap, marginRect, minSize);
			double left = plotRect.Left;
			double spacing = GetAxisSpacing(plotRect, collector.Axes);
			int count = collector.Axes.Count;
			for (int index = ChartDataLoader.GetIntValue(0); index < count; index += ChartDataLoader.GetIntValue(1))
			{
				double axisLeft = left + index * spacing;
				double axisWidth = index == count - ChartDataLoader.GetIntValue(1) ? bounds.right - axisLeft : spacing;
				double titleLeft;
				double titleWidth;
				// The first title starts at bounds.Left. The others start spacing divided by
				// GetDoubleValue(16) left of their axis. Widths match those used when the titles
				// were measured.
				if (index == 0)
				{
					titleWidth = plotRect.Left - bounds.Left + spacing / ChartDataLoader.GetDoubleValue(16);
					titleLeft = bounds.Left;
				}
				else if (index == count - ChartDataLoader.GetIntValue(1))
				{
					titleWidth = bounds.right - plotRect.right + spacing / ChartDataLoader.GetDoubleValue(16);
					titleLeft = axisLeft - spacing / ChartDataLoader.GetDoubleValue(16);
				}
				else
				{
					titleWidth = spacing;
					titleLeft = axisLeft - spacing / ChartDataLoader.GetDoubleValue(16);
				}

				IRectangle axisRect;
				IRectangle titleRect;
				// Top titles fill from bounds.Top to titleGap above the axis. Bottom titles start
				// titleGap below it and fill to bounds.bottom.
				if (titlePosition == GrapeCity.DataVisualization.Options.TitlePosition.Top)
				{
					axisRect = new Rectangle(axisLeft, plotRect.Top, axisWidth, plotRect.height);
					double titleHeight = axisRect.Top - titleGap - bounds.Top;
					titleRect = new Rectangle(titleLeft, bounds.Top, titleWidth, titleHeight);
				}
				else
				{
					axisRect = new Rectangle(axisLeft, plotRect.Top, axisWidth, plotRect.height);
					double titleHeight = bounds.bottom - (axisRect.bottom + titleGap);
					titleRect = new Rectangle(titleLeft, axisRect.bottom + titleGap, titleWidth, titleHeight);
				}

				ICategoryAxisLineView axis = ArrayExtensions.Get<ICategoryAxisLineView>(collector.Axes, index);
				axis._scaleModel._setRange(new List<double>()
				{axisRect.bottom, axisRect.Top});
				// The plot rectangle serves as the line Cartesian content only while this axis is
				// laid out.
				state._lineCartesianCoordinateSystemContent = plotRect;
				// Width and height are swapped, so the layout width is the plot height and the
				// layout height is the axis slot width.
				IRectangle layoutRect = new Rectangle(axisRect.Left, axisRect.Top, axisRect.height, axisRect.width);
				axis._layout(surface, layoutRect, state);
				state._lineCartesianCoordinateSystemContent = null;
				IAxisTitleView titleView = axis._titleView();
				if (titleView != null)
				{
					titleView._layout(surface, titleRect, state);
				}
			}
			state._checkOverlap = ChartDataLoader.GetIntValue(0) != 0;
			return new PlotCoordinateSystem(plotRect, plotRect);
		}

		/// <summary>
		/// Accepts only axis container views whose definition type equals one TextResources string.
		/// Matching views that are not AxisSize also give null through the as cast.
		/// </summary>
		protected override AxisSize FilterView(ICoordinateSystemView view)
		{
			if (view is IAxisContainerView)
			{
				if (view._getDefinition()._getType() == TextResources.DecodeText("", 60605))
				{
					return view as AxisSize;
				}
			}
			return null;
		}

		/// <summary>
		/// Axes must be assigned before traversal. Each visited axis is cast to
		/// ICategoryAxisLineView, which throws InvalidCastException for other category axes.
		/// </summary>
		private sealed class AxisCollector
		{
			public List<ICategoryAxisLineView> Axes;

			internal void CollectAxisView(ICategoryAxisView axis, IEventState state)
			{
				List<ICategoryAxisLineView> axes = this.Axes;
				ICategoryAxisLineView[] items = new ICategoryAxisLineView[ChartDataLoader.GetIntValue(1)];
				items[ChartDataLoader.GetIntValue(0)] = (ICategoryAxisLineView)axis;
				ArrayExtensions.Push<ICategoryAxisLineView>(axes, items);
			}
		}
	}
}
