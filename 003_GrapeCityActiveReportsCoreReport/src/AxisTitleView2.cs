/*
 * Axis title that takes its horizontal alignment from the coordinate system's parallel-axis title
 * position. It clips to its own rectangle when the measured text overflows that rectangle by more
 * than a loader-supplied margin, and it lays its text out in a strip one title-height tall. To
 * place that strip, LayoutCore gathers the container's category axes through AxisCollector. Two
 * axes picked from that list anchor the strip to the owner axis's top, clamped inside the bounds,
 * while any other axis offsets it within the bounds.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class AxisTitleView2 : AxisTitleLayoutBase
	{
		public AxisTitleView2(ICategoryAxisLineView axisView)
			: base(axisView)
		{
		}
		protected override GrapeCity.DataVisualization.Options.HAlign DefaultHorizontalAlign()
		{
			IParallelAxisOptionSource optionSource = (IParallelAxisOptionSource)(object)Owner._getCoordinateSystemView()._getDefinition();
			// Without a parallel-axis option the position falls back to a loader value, which then
			// chooses between the two alignments.
			int titlePosition = (optionSource._getParallelAxisOption() != null) ? (int)optionSource._getParallelAxisOption().titlePosition : ChartDataLoader.GetIntValue(0);
			if (titlePosition != 0)
			{
				return (GrapeCity.DataVisualization.Options.HAlign)ChartDataLoader.GetIntValue(0);
			}
			return (GrapeCity.DataVisualization.Options.HAlign)ChartDataLoader.GetIntValue(3);
		}
		protected override IRegion GetClipRegion()
		{
			IRectangle rectangle = _rectangle();
			ISize textSize = _textView()._getMeasureInfo().Size;
			if (textSize.width - rectangle.width > ChartDataLoader.GetDoubleValue(70) || textSize.height - rectangle.height > ChartDataLoader.GetDoubleValue(70))
			{
				return RegionBuilder.defaultRegionBuilder.buildRectangleRegion(rectangle.Left, rectangle.Top, rectangle.width, rectangle.height);
			}
			return base.GetClipRegion();
		}
		protected override void LayoutCore(IRenderSurface surface, IRectangle bounds, IRenderState state)
		{
			double titleHeight = default(double);
			double top;
			AxisCollector collector = new AxisCollector();
			IAxisView owner = GetOwner();
			ICoordinateSystemView coordinateSystem = owner._getCoordinateSystemView();
			collector.Items = new List<ICategoryAxisView>();
			if (coordinateSystem is IAxisContainerView)
			{
				// Outside an axis container titleHeight stays zero and no axes are collected, so
				// the strip has no height.
				titleHeight = measureResult.Size.height;
				((IAxisContainerView)coordinateSystem)._traverseAxisView<IEventState>(new IViewVisitor<ICategoryAxisView, IEventState>(collector.Collect), null);
			}
			// The owner is compared against two entries of the collected list, one indexed from
			// the start and one counted back from its end.
			if ((object)owner == (object)ArrayExtensions.Get<ICategoryAxisView>(collector.Items, ChartDataLoader.GetIntValue(0))
				|| (object)owner == (object)ArrayExtensions.Get<ICategoryAxisView>(collector.Items, collector.Items.Count - ChartDataLoader.GetIntValue(1)))
			{
				top = owner._rectangle().top - titleHeight / ChartDataLoader.GetDoubleValue(16);
				// Pulls the strip up so its bottom meets bounds.bottom. For example, bounds from 0
				// to 100, a height of 20 and a top of 90 give a top of 80. The next clamp then
				// keeps the top inside the bounds.
				if (top + titleHeight > bounds.bottom)
				{
					top -= top + titleHeight - bounds.bottom;
				}
				if (top < bounds.top)
				{
					top = bounds.top;
				}
			}
			else
			{
				top = bounds.top + (bounds.height - titleHeight) / ChartDataLoader.GetDoubleValue(16);
			}
			base.LayoutCore(surface, new Rectangle(bounds.Left, top, bounds.width, titleHeight), state);
		}
		private sealed class AxisCollector
		{
			public List<ICategoryAxisView> Items;
			public AxisCollector()
			{
			}
			internal void Collect(ICategoryAxisView axisView, IEventState eventState)
			{
				List<ICategoryAxisView> list = Items;
				ICategoryAxisView[] array = new ICategoryAxisView[ChartDataLoader.GetIntValue(1)];
				array[ChartDataLoader.GetIntValue(0)] = axisView;
				ArrayExtensions.Push(list, array);
			}
		}
	}
}
