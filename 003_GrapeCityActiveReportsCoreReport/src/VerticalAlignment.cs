/*
 * Lays out chart legends. VerticalAlignment sorts legends into top, middle and bottom groups and
 * then stacks them inside a bounding rectangle. It shares one AlignmentGroupLayout cursor of
 * collapsed margin gaps across the three groups, so the order of its next, back, clear and reset
 * calls matters. LegendSizeLayout shrinks a set of legends that overflows the available length by
 * asking their content views to enlarge along the other axis. DataModelComparer orders legends by
 * legend type, and LegendContentView supplies default content-view behaviour for legends.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	using LegendType = GrapeCity.DataVisualization.Options.LegendType;
	using Orientation = GrapeCity.DataVisualization.Chart.Orientation;
	using VAlign = GrapeCity.DataVisualization.Options.VAlign;

	internal class VerticalAlignment : ILegendLayoutEngine
	{
		private readonly IRectangle _bounds;
		/// <summary>
		/// One list per alignment group, indexed by the value GetBucketIndex returns.
		/// </summary>
		private readonly List<List<LegendBounds>> _buckets;

		public VerticalAlignment(IRectangle bounds)
		{
			_bounds = bounds;
			_buckets = new List<List<LegendBounds>>() { new List<LegendBounds>(), new List<LegendBounds>(), new List<LegendBounds>() };
		}

		/// <summary>
		/// A missing alignment and any value other than Top or Bottom get the same index as Middle,
		/// so those legends share the middle group.
		/// </summary>
		public static double GetBucketIndex(VAlign? a)
		{
			if (!a.HasValue) return ChartDataLoader.GetDoubleValue(1);
			if (a == VAlign.Top)
				return ChartDataLoader.GetDoubleValue(0);
			if (a == VAlign.Bottom)
				return ChartDataLoader.GetDoubleValue(16);
			return ChartDataLoader.GetDoubleValue(1);
		}

		public void Push(ILegendView legend, IRectangle rect)
		{
			var option = legend._option;
			var bounds = new LegendBounds();
			bounds.margin = legend._margin();
			bounds.rect = rect;
			bounds.view = legend;
			// Each legend records its margin, its rectangle and its view, so layout can move the
			// rectangle and compute gaps from the margins.
			var bucket = ArrayExtensions.Get<List<LegendBounds>>(_buckets, GetBucketIndex(option.vAlign));
			ArrayExtensions.Push<LegendBounds>(bucket, new[] { bounds });
		}

		/// <summary>
		/// Each call to next() moves the shared gap cursor. For example, items of height 20 and 30
		/// with gaps of 5 and 8 add 63 to the seed value, and the cursor ends two gaps further on.
		/// </summary>
		private double SumHeights(List<LegendBounds> items, AlignmentGroupLayout gaps)
		{
			return ArrayExtensions.reduce<double, LegendBounds>(items, (sum, item) => sum + item.rect.height + gaps.next().Value, ChartDataLoader.GetDoubleValue(0));
		}

		public void layout()
		{
			var bounds = _bounds;
			var top = ArrayExtensions.Get<List<LegendBounds>>(_buckets, GetBucketIndex(VAlign.Top));
			var middle = ArrayExtensions.Get<List<LegendBounds>>(_buckets, GetBucketIndex(VAlign.Middle));
			var bottom = ArrayExtensions.Get<List<LegendBounds>>(_buckets, GetBucketIndex(VAlign.Bottom));
			// Reversing the list in place means the legend pushed first to the bottom group is
			// placed last by the upward loop, so it ends up lowest.
			ArrayExtensions.reverse<LegendBounds>(bottom);

			var all = ArrayExtensions.concat<LegendBounds>(top, new[] { middle, bottom });
			// Gaps come from the margins of every legend in top, middle and bottom order, so one
			// cursor walks across all three groups.
			var gaps = new AlignmentGroupLayout(ArrayExtensions.Map<Margin, LegendBounds>(all, item => item.margin), true);
			var offset = gaps.next().Value;
			foreach (var item in top)
			{
				item.rect.Top = bounds.Top + offset;
				offset += item.rect.height + gaps.next().Value;
			}
			// Saves the cursor position just after the top group so the middle group can be placed
			// from there later.
			gaps.clear();

			// Summing middle, then bottom, leaves the cursor after the last gap, which is where
			// the back() walk below must start.
			var middleHeight = SumHeights(middle, gaps);
			var bottomHeight = SumHeights(bottom, gaps);
			var height = bounds.height;
			// When the legends need more room than the bounds give, the layout height grows and
			// the content extends past the bounds rather than overlapping.
			if (offset + middleHeight + bottomHeight > height)
				height = offset + middleHeight + bottomHeight;

			var end = bounds.Top + height;
			var gap = gaps.back().Value;
			var bottomOffset = gap;
			// Bottom legends are stacked upward from the end, each one sitting above the previous
			// one by its height plus the gap found by walking the cursor backward.
			for (var i = bottom.Count - 1; i >= 0; i -= 1)
			{
				var item = ArrayExtensions.Get<LegendBounds>(bottom, i);
				item.rect.Top = end - item.rect.height - bottomOffset;
				gap = gaps.back().Value;
				bottomOffset += item.rect.height + gap;
			}

			var free = height - offset - bottomOffset;
			// Positions the middle group inside the free space left between the top and bottom
			// groups, using that space minus the middle group's height.
			offset += (free - middleHeight + gap) / ChartDataLoader.GetDoubleValue(16);
			gaps.reset();
			foreach (var item in middle)
			{
				item.rect.Top = bounds.Top + offset;
				offset += item.rect.height + gaps.next().Value;
			}

			// Vertical placement is done at this point, and the horizontal layouter sets the
			// cross-axis position of every legend.
			var horizontal = new HorizontalLayouter(bounds);
			horizontal.layoutHorizontal(ArrayExtensions.concat<LegendBounds>(top, new[] { middle, bottom }));
		}
	}

	internal class LegendSizeLayout
	{
		private readonly ISize _size;
		private readonly bool _vertical;
		private readonly double _spacing;

		public LegendSizeLayout(ISize size, bool vertical, double spacing)
		{
			_size = size.clone();
			_vertical = vertical;
			_spacing = spacing;
		}

		/// <summary>
		/// Measures every legend along the main axis, which is height when vertical and width
		/// otherwise, and adds the spacing. If the total exceeds the available length, it runs
		/// rounds that call _enlarge on each legend. In each round it keeps only the legend whose
		/// enlargement has the smallest cross-axis size and restores the others. Rounds stop when
		/// no legend reports a gain or when the gains add up to the excess. For example, an excess
		/// of 10 with gains of 6 and then 5 stops after two rounds.
		/// </summary>
		public void fit(IRenderSurface surface, List<ILegendView> legends)
		{
			var size = _size;
			if (_vertical) {
				var available = size.height; var total = ChartDataLoader.GetDoubleValue(0);
				foreach (var legend in legends) {
					// Itemized legends need their default content view initialised with the size
					// before they can be measured.
					if (legend is ItemizedLegendView)
						(legend as ItemizedLegendView)._defaultItemizedLegendContentView().Init(size);
					var measured = legend._measure(surface, new RegionSize(size.width, size.height)).Size;
					total += measured.height;
				}

				var count = legends.Count;
				total += _spacing;
				if (total > available) {
					var excess = total - available;
					var gained = ChartDataLoader.GetDoubleValue(0);
					while (true) {
						var smallest = ChartDataLoader.GetDoubleValue(39);
						var chosen = ChartDataLoader.GetDoubleValue(0);
						var gain = ChartDataLoader.GetDoubleValue(0);
						for (var i = 0; i < count; i += 1) {
							var enlarged = ArrayExtensions.Get<ILegendView>(legends, i)._contentView()._enlarge();
							if (enlarged != null && enlarged.width < smallest) {
								smallest = enlarged.width;
								chosen = i;
								gain = enlarged.height;
							}
						}
						// No legend offered an enlargement, so the loop ends to avoid running
						// forever.
						if (gain == ChartDataLoader.GetDoubleValue(0)) break;
						for (var i = 0; i < count; i += 1) {
							if (i != chosen) ArrayExtensions.Get<ILegendView>(legends, i)._contentView()._restore();
						}
						gained += gain;
						if (gained >= excess) break;
					}
				}
			} else {
				var available = size.width; var total = ChartDataLoader.GetDoubleValue(0);
				foreach (var legend in legends) {
					if (legend is ItemizedLegendView)
						(legend as ItemizedLegendView)._defaultItemizedLegendContentView().Init(size);
					var measured = legend._measure(surface, new RegionSize(size.width, size.height)).Size;
					total += measured.width;
				}

				var count = legends.Count;
				total += _spacing;
				if (!(total > available)) return;
				var excess = total - available;
				var gained = ChartDataLoader.GetDoubleValue(0);
				while (true) {
					var smallest = ChartDataLoader.GetDoubleValue(39);
					var chosen = ChartDataLoader.GetDoubleValue(0);
					var gain = ChartDataLoader.GetDoubleValue(0);
					for (var i = 0; i < count; i += 1) {
						var enlarged = ArrayExtensions.Get<ILegendView>(legends, i)._contentView()._enlarge();
						if (enlarged != null && enlarged.height < smallest) {
							smallest = enlarged.height;
							chosen = i;
							gain = enlarged.width;
						}
					}
					if (gain == ChartDataLoader.GetDoubleValue(0)) break;
					for (var i = 0; i < count; i += 1) {
						if (i != chosen) ArrayExtensions.Get<ILegendView>(legends, i)._contentView()._restore();
					}
					gained += gain;
					if (gained >= excess) break;
				}
			}
		}
	}

	internal class AlignmentGroupLayout
	{
		private readonly bool _vertical;
		private readonly List<Margin> _margins;
		private double _index;
		private double _savedIndex;

		public AlignmentGroupLayout(List<Margin> margins, bool vertical)
		{
			_index = ChartDataLoader.GetDoubleValue(0);
			_vertical = vertical;
			_savedIndex = ChartDataLoader.GetDoubleValue(0);
			_margins = margins;
		}

		public void clear()
		{
			_savedIndex = _index;
		}

		public void reset()
		{
			_index = _savedIndex;
		}

		public void zero()
		{
			_index = ChartDataLoader.GetDoubleValue(0);
		}

		/// <summary>
		/// Returns the gap at the cursor and moves forward. It returns null once the cursor has
		/// passed the gap after the last margin.
		/// </summary>
		public double? next()
		{
			var index = _index;
			if (index > _margins.Count)
				return null;
			_index += ChartDataLoader.GetDoubleValue(1);
			return GapAt(index);
		}

		/// <summary>
		/// Moves the cursor backward and returns the gap it stepped over. It returns null at the
		/// start position.
		/// </summary>
		public double? back()
		{
			var index = _index;
			if (index == ChartDataLoader.GetDoubleValue(0))
				return null;
			_index -= ChartDataLoader.GetDoubleValue(1);
			return GapAt(index - ChartDataLoader.GetDoubleValue(1));
		}

		/// <summary>
		/// Sums every gap from the start. It saves the cursor first and restores it afterwards, so
		/// callers keep their position.
		/// </summary>
		public double total()
		{
			clear();
			zero();
			var sum = ChartDataLoader.GetDoubleValue(0);
			double? gap;
			while ((gap = next()).HasValue)
				sum += gap.Value;
			reset();
			return sum;
		}

		/// <summary>
		/// The first gap is the first margin's leading side and the last gap is the last margin's
		/// trailing side. Between two legends the gap is the larger of the earlier margin's
		/// trailing side and the later margin's leading side, so neighbouring margins collapse
		/// instead of adding up.
		/// </summary>
		private double GapAt(double index)
		{
			if (index == ChartDataLoader.GetDoubleValue(0))
				return StartOf(index);
			if (index == _margins.Count)
				return EndOf(index - ChartDataLoader.GetDoubleValue(1));
			return MathHelper.larger(EndOf(index - ChartDataLoader.GetDoubleValue(1)), StartOf(index));
		}

		private double StartOf(double index)
		{
			if (_vertical)
				return ArrayExtensions.Get<Margin>(_margins, index).top;
			return ArrayExtensions.Get<Margin>(_margins, index).left;
		}

		private double EndOf(double index)
		{
			if (_vertical)
				return ArrayExtensions.Get<Margin>(_margins, index).bottom;
			return ArrayExtensions.Get<Margin>(_margins, index).right;
		}
	}

	internal class DataModelComparer
	{
		/// <summary>
		/// Both arguments must be definition hosts to be ranked. Type 0 comes first, then the type
		/// whose code the loader gives for 14, then type 1, then type 2. Every other pairing,
		/// including any non-host, compares as equal.
		/// </summary>
		public int compare(ILegend a, ILegend b)
		{
			if (a is ILegendDefinitionHost && b is ILegendDefinitionHost) {
				var first = (a as ILegendDefinitionHost)._getDefinition()._legendType;
				var second = (b as ILegendDefinitionHost)._getDefinition()._legendType;
				if (first == 0 && second == 0) return 0;
				if (first == 0) return -1;
				if (second == 0) return 1;
				if ((int)first == ChartDataLoader.GetIntValue(14) && (int)second == ChartDataLoader.GetIntValue(14)) return 0;
				if ((int)first == ChartDataLoader.GetIntValue(14)) return -1;
				if ((int)second == ChartDataLoader.GetIntValue(14)) return 1;
				if ((int)first == 1 && (int)second == 1) return 0;
				if ((int)first == 1) return -1;
				if ((int)second == 1) return 1;
				if ((int)first == 2 && (int)second == 2) return 0;
				if ((int)first == 2) return -1;
				if ((int)second == 2) return 1;
			}
			return 0;
		}
	}

	internal abstract class LegendContentView : ScrollableChartElement<ILegendView>, ILegendContainerView, IScrollableView, IRectangleView, IView, IInterfaceQuery, ILayoutable, IMeasurable
	{
		private readonly string _groupName = @"";

		public LegendContentView(ILegendView legend) : base(legend)
		{
		}

		public ILegendView _legendView()
		{
			return this.Owner;
		}

		/// <summary>
		/// A scroll group name is reported only while scrolling is possible.
		/// </summary>
		protected override string GetGroupName()
		{
			if (!_canScroll())
				return null;
			return _groupName;
		}

		/// <summary>
		/// Takes the first orientation that is set, looking at the legend's own option, then the
		/// plot area's legend option, then the configuration default. It falls back to
		/// (Orientation)1 when none is set.
		/// </summary>
		public virtual Orientation _orientation()
		{
			var s = _legendView()._option.orientation;
			if (s.HasValue)
				return EnumHelpers._toNonNullEnum<Orientation>(s, (Orientation)1);
			s = _legendView()._getPlotAreaView()._getDefinition()._plotAreaOption.legend.orientation;
			if (s.HasValue)
				return EnumHelpers._toNonNullEnum<Orientation>(s, (Orientation)1);
			s = _legendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.orientation;
			return EnumHelpers._toNonNullEnum<Orientation>(s, (Orientation)1);
		}

		/// <summary>
		/// Scrolling needs both the base element and the owning legend view to allow it.
		/// </summary>
		public override bool _canScroll()
		{
			if (!base._canScroll())
				return false;
			return _legendView()._canScroll();
		}

		public virtual bool _intersectWith(RotatedShape a)
		{
			return false;
		}

		public override IMeasureInfo _measure(IRenderSurface a, ISize b)
		{
			return new MeasureResult(new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0)));
		}

		public override ISize _getLogicSize()
		{
			return _legendView()._getScrollContentSize();
		}

		/// <summary>
		/// Returning null by default means the fit rounds in LegendSizeLayout never choose this
		/// view unless a subclass overrides it.
		/// </summary>
		public virtual ISize _enlarge()
		{
			return null;
		}

		public virtual void _restore()
		{
		}

		protected override PlotElementInfo HitTestOffset(IPoint a, int b, IPredicate<PlotElementInfo> c)
		{
			return null;
		}
	}
}
