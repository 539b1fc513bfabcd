/*
 * Supports chart legends. PointLegendItem holds a key and a value for one legend entry; it builds
 * its title by parsing a template and evaluating it through LegendValueResolver, which maps the
 * "v" token to that value. SymbolDefinitionHolder holds a symbol-definition enumerator and
 * supplies a CategoryLegendBuilder as its initializer. ItemizedLegendLayout measures the visible
 * item views and builds a single column or row from them once per Init. When wrapping, it enlarges
 * that layout one step at a time and keeps a snapshot so _restore can undo the last step.
 * _enlarge, _restore and calcInnerContentSize read the layout built by _measure, so _measure must
 * run first after Init. LegendItemsViewBase stores the item views and draws, hit-tests and
 * intersection-tests only the visible ones from the current layout.
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.Data.ExpressionInfo;
using GrapeCity.ActiveReports.Core.Rendering.I;
using GrapeCity.ActiveReports.Core.Rendering.Layers.I;
using GrapeCity.ActiveReports.Rdl;
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Options.Geometry;
using GrapeCity.Enterprise.Data.ExpressionInfo.Dom;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PointLegendItem : SortableLegendItem, ILegendKeyValue, ILegendItem, ILegendItemData, ILegendShapeHost, ILegendColorHost, IInterfaceQuery
	{
		private AggregateValue storedKey;

		private AggregateValue storedValue;

		/// <summary>
		/// Identifies the data point this entry stands for; it is assigned only by the constructor.
		/// </summary>
		public AggregateValue Key
		{
			get
			{
				return storedKey;
			}
			private set
			{
				storedKey = value;
			}
		}

		/// <summary>
		/// Supplies both the "v" template token and the fallback sort value.
		/// </summary>
		public AggregateValue value
		{
			get
			{
				return storedValue;
			}
			private set
			{
				storedValue = value;
			}
		}

		/// <summary>
		/// Parses the item's template with the default engine and evaluates it with the resolver as
		/// both argument evaluator and formatter context. No external functions are passed; plugins
		/// come from the legend definition. A null evaluation result falls back to _title(); any
		/// other result goes through JoinParsedValues.
		/// </summary>
		protected override string BuildTitle(LegendItemBase a)
		{
			PointLegendItem pointLegendItem = a as PointLegendItem;
			string text = _getTemplate(pointLegendItem);
			TemplateParser parser = TemplateParser._defaultSyntaxEngine();
			ITemplateExpression expression = parser.parse(text);
			LegendValueResolver argumentEvaluator = new LegendValueResolver(pointLegendItem, pointLegendItem.LegendFormat(), stringFormatting);
			List<IPluginConfig> externalFunctions = null;
			PluginCollection pluginCollection = a._legend._getDefinition()._pluginCollection;
			string text2 = parser.evaluate(expression, new FormatContext(argumentEvaluator, null, argumentEvaluator), externalFunctions, pluginCollection);
			if (text2 == null)
			{
				return _title();
			}
			return JoinParsedValues(text2);
		}

		/// <summary>
		/// Drops the related point views whose model is empty, so the legend entry only links to
		/// points that carry data.
		/// </summary>
		public override List<IChartPointView> _getRelatedPointViews()
		{
			List<IChartPointView> source = base._getRelatedPointViews();
			return source.filter((IChartPointView a) => !a._isEmptyModel());
		}

		public PointLegendItem(ILegend a, string b, AggregateValue c, AggregateValue d, IFormatter e)
			: base(a, b, e)
		{
			Key = c;
			value = d;
		}

		/// <summary>
		/// Because _generateKey returns its argument, the data-point key is exactly Key.
		/// </summary>
		public override AggregateValue _dataPointKey()
		{
			return _generateKey(Key);
		}

		public static AggregateValue _generateKey(AggregateValue a)
		{
			return a;
		}

		protected override AggregateValue FallbackSortValue()
		{
			return value;
		}
	}
	/// <summary>
	/// Resolves template tokens for a point legend item; it recognises only the token "v".
	/// </summary>
	internal class LegendValueResolver : LegendItemFormatContext
	{
		public LegendValueResolver(LegendItemBase a, string b, IFormatter c)
			: base(a, b, c)
		{
		}

		public PointLegendItem _itemizedValuePointLegendItem()
		{
			return legendItem as PointLegendItem;
		}

		/// <summary>
		/// Returns null for a null token, for any token other than "v", and when the item has no
		/// value. Otherwise it wraps the value with this context's formatting.
		/// </summary>
		public override IStringFormatter getTokenValue(string a, string b, double? c = default(double?))
		{
			if ((a == null ? 0 : 1) == 0)
			{
				return null;
			}
			if (a is "v")
			{
				AggregateValue aggregateValue = _itemizedValuePointLegendItem().value;
				if (aggregateValue != null)
				{
					return new FormattedValue(aggregateValue, formatting);
				}
				return null;
			}
			return null;
		}
	}
	internal class SymbolDefinitionHolder : DataPointLegendContainer<DataFieldBinding>
	{
		private ISymbolDefinitionEnumerator symbolDefinitionIterator;

		public ISymbolDefinitionEnumerator __symbolDefinitionIterator
		{
			get
			{
				return symbolDefinitionIterator;
			}
			set
			{
				symbolDefinitionIterator = value;
			}
		}

		public SymbolDefinitionHolder(DataFieldBinding a)
			: base(a)
		{
		}

		/// <summary>
		/// The builder receives this holder and its binding definition.
		/// </summary>
		protected override ILegendInitializer CreateInitializer()
		{
			return new CategoryLegendBuilder(this, definition);
		}
	}
	internal class ItemizedLegendLayout : LegendItemsViewBase
	{
		/// <summary>
		/// Used when orientation is not horizontal; rowLayout is used when it is. Each is built
		/// lazily by _measure.
		/// </summary>
		private ColumnLayout columnLayout;

		private LegendLayout rowLayout;

		/// <summary>
		/// Holds the columns or rows copied just before the latest enlarge step, so _restore can
		/// return to them.
		/// </summary>
		private readonly LayoutGrid savedLayout = new LayoutGrid();

		/// <summary>
		/// Visible item views from the latest _measure; drawing and hit testing in the base class
		/// use this list.
		/// </summary>
		private List<ILegendItemView> layoutedItemViews;

		public ItemizedLegendLayout(ILegendView a, List<ILegendItemView> b)
			: base(a, b)
		{
		}

		public override List<ILegendItemView> _layoutedLegendItemViews()
		{
			return layoutedItemViews;
		}

		/// <summary>
		/// Clears both layouts and the snapshot so the next _measure builds a fresh layout and
		/// _restore does nothing until another enlarge.
		/// </summary>
		public override void Init(ISize a)
		{
			columnLayout = null;
			rowLayout = null;
			LayoutGrid layoutGrid = savedLayout;
			layoutGrid.Rows = null;
			layoutGrid.Columns = null;
		}

		/// <summary>
		/// Puts every item into one LegendColumn. When labels are not stacked above or below the
		/// symbol, the symbol width is taken off each cell. For example, an item of 80×20 with a
		/// 12×12 symbol gives a 68×20 cell. A title position is passed only if the legend has a
		/// title.
		/// </summary>
		private ColumnLayout BuildColumnLayout(List<ILegendItemView> a)
		{
			bool labelStacked = _orientation() != Orientation.Horizontal && (_itemizedLegendView()._labelPosition() == Position.Top || _itemizedLegendView()._labelPosition() == Position.Bottom);
			ColumnLayout layout = new ColumnLayout(labelStacked, _itemizedLegendView()._hasTittle() ? _itemizedLegendView()._titlePosition() : Position.None);
			LegendColumn item = new LegendColumn(layout);
			layout.Push(item);
			foreach (ILegendItemView item2 in a)
			{
				ISize size = item2.itemSize;
				if (!labelStacked)
				{
					size = new RegionSize(item2.itemSize.width - item2.symbolSize.width, item2.itemSize.height);
				}
				LayoutCell item3 = new LayoutCell(size, item2);
				item.Push(item3);
			}
			return layout;
		}

		/// <summary>
		/// Mirror of BuildColumnLayout for rows. When labels are not beside the symbol, the symbol
		/// height is taken off each cell. For example, an item of 80×30 with a 12×12 symbol gives
		/// an 80×18 cell.
		/// </summary>
		private LegendLayout BuildRowLayout(List<ILegendItemView> a)
		{
			bool labelBeside = _orientation() == Orientation.Horizontal && (_itemizedLegendView()._labelPosition() == Position.Left || _itemizedLegendView()._labelPosition() == Position.Right);
			LegendLayout layout = new LegendLayout(labelBeside, _itemizedLegendView()._hasTittle() ? _itemizedLegendView()._titlePosition() : Position.None);
			LayoutRow item = new LayoutRow(layout);
			layout.AppendItem(item);
			foreach (ILegendItemView item2 in a)
			{
				ISize size = item2.itemSize;
				if (!labelBeside)
				{
					size = new RegionSize(item2.itemSize.width, item2.itemSize.height - item2.symbolSize.height);
				}
				LayoutCell item3 = new LayoutCell(size, item2);
				item.Push(item3);
			}
			return layout;
		}

		/// <summary>
		/// Without wrapping, the base behaviour applies; a vertical legend with horizontal
		/// orientation gets null.
		/// </summary>
		public override ISize _enlarge()
		{
			if ((!_itemizedLegendView()._wrapping() ? false : true) == false)
			{
				return base._enlarge();
			}
			if (_itemizedLegendView()._isVertical())
			{
				if (_orientation() == Orientation.Horizontal)
				{
					return null;
				}
				// Measures how much height one enlarge step saves. If the new height is below a
				// side title's height, the saving is counted against the title height instead. For
				// example, 200 shrinking to 110 with a 150-high left title saves 50. The view is
				// widened by the width the step added, and null is returned when nothing was
				// saved.
				double a = columnLayout.height;
				double width = columnLayout.width;
				// The snapshot must be taken before enlarge() so that _restore can undo this step.
				savedLayout.Columns = columnLayout.CopyColumns(columnLayout.Columns);
				columnLayout.enlarge();
				double num = a - columnLayout.height;
				if (columnLayout.height < _itemizedLegendView().titleSize.height && (_itemizedLegendView()._titlePosition() == Position.Left || _itemizedLegendView()._titlePosition() == Position.Right))
				{
					num = a - _itemizedLegendView().titleSize.height;
				}
				_itemizedLegendView().size.width += columnLayout.width - width;
				if (num <= 0.0)
				{
					return null;
				}
				return new RegionSize(_itemizedLegendView().size.width, num);
			}
			else if (_orientation() == Orientation.Horizontal)
			{
				// Horizontal counterpart: the saving is in width, a top or bottom title caps it,
				// and the view grows in height.
				double a2 = rowLayout.height;
				double width2 = rowLayout.width;
				savedLayout.Rows = rowLayout.copy(rowLayout.Items);
				rowLayout.enlarge();
				double num2 = width2 - rowLayout.width;
				if (rowLayout.width < _itemizedLegendView().titleSize.width && (_itemizedLegendView()._titlePosition() == Position.Top || _itemizedLegendView()._titlePosition() == Position.Bottom))
				{
					num2 = width2 - _itemizedLegendView().titleSize.width;
				}
				_itemizedLegendView().size.height += rowLayout.height - a2;
				if (!(num2 <= 0.0))
				{
					return new RegionSize(num2, _itemizedLegendView().size.height);
				}
				return null;
			}
			return null;
		}

		/// <summary>
		/// Puts the snapshot back, lets the layout recompute, and adjusts the view size by the
		/// resulting change. Nothing happens when no snapshot exists.
		/// </summary>
		public override void _restore()
		{
			if (_itemizedLegendView()._isVertical())
			{
				if (_orientation() != Orientation.Horizontal && savedLayout.Columns != null)
				{
					double width = columnLayout.width;
					columnLayout.Columns = savedLayout.Columns;
					columnLayout.onColumChange();
					_itemizedLegendView().size.width += columnLayout.width - width;
				}
			}
			else if (_orientation() == Orientation.Horizontal && savedLayout.Rows != null)
			{
				double height = rowLayout.height;
				rowLayout.Items = savedLayout.Rows;
				rowLayout.onRowChange();
				_itemizedLegendView().size.height += rowLayout.height - height;
			}
		}

		/// <summary>
		/// Reports the current row or column layout's size, so it reflects any enlarge or restore.
		/// </summary>
		public override ISize calcInnerContentSize()
		{
			if (_orientation() == Orientation.Horizontal)
			{
				return new RegionSize(rowLayout.width, rowLayout.height);
			}
			return new RegionSize(columnLayout.width, columnLayout.height);
		}

		/// <summary>
		/// For a vertical legend, the width limit is the smaller of the group max width and the
		/// available width when a max is set; otherwise it is the group width, and if neither is
		/// set there is no limit.
		/// </summary>
		public override IMeasureInfo _measure(IRenderSurface a, ISize b)
		{
			double? num = default(double?);
			if (_itemizedLegendView()._isVertical())
			{
				double? num2 = _itemizedLegendView()._legendListView()._groupWidth();
				double? num3 = _itemizedLegendView()._legendListView()._groupMaxWidth();
				if (num3.HasValue)
				{
					double?[] source = new double?[2]
					{
						num3,
						b.width
					};
					num = MathHelper.min(source);
				}
				else if (num2.HasValue)
				{
					num = num2;
				}
			}
			ISize size = new RegionSize(0.0, 0.0);
			List<ILegendItemView> list = new List<ILegendItemView>();
			foreach (ILegendItemView legendItemView in _legendItemViews())
			{
				if (((!legendItemView._isVisible()) ? true : false) == false)
				{
					list.Push(legendItemView);
					// Items with unbounded text overflow are measured at this fixed size. Others
					// use a copy of the available size, with the width taken from the limit or
					// else the plot area width, adjusted for their overflow mode.
					ISize size2 = new RegionSize(39.0, 39.0);
					if (legendItemView._textOverflow() != TextOverflow.Unbounded)
					{
						size2 = b.clone();
						size2.width = (num.HasValue ? ((double)num) : _itemizedLegendView()._getPlotAreaView()._getRectangle().width);
						size2 = _itemizedLegendView()._calculateMeasureSize(a, size2, legendItemView._textOverflow());
					}
					legendItemView._measure(a, size2);
				}
			}
			layoutedItemViews = list;
			if (_orientation() != Orientation.Horizontal)
			{
				// The layout is built only when absent, so measuring again after enlarge steps
				// keeps the enlarged layout until Init.
				if (columnLayout == null)
				{
					columnLayout = BuildColumnLayout(list);
				}
				size.width = columnLayout.width;
				size.height = columnLayout.height;
			}
			else
			{
				if (rowLayout == null)
				{
					rowLayout = BuildRowLayout(list);
				}
				size.width = rowLayout.width;
				size.height = rowLayout.height;
			}
			return new MeasureResult(size);
		}

		/// <summary>
		/// In rows, each cell starts at the left edge and advances by its width plus horizontal
		/// margins. Its height is the row height minus vertical margins, and rows stack by row
		/// height. Columns mirror this. The render state carries the row's largest symbol height,
		/// or the column's largest symbol width, so the symbols within it line up.
		/// </summary>
		protected override void LayoutChildren(IRenderSurface a, IRectangle b, IRenderState c)
		{
			base.LayoutChildren(a, b, c);
			double num = b.Left;
			double num2 = b.Top;
			if (_orientation() == Orientation.Horizontal)
			{
				if (rowLayout != null)
				{
					foreach (LayoutRow row in rowLayout.Items)
					{
						double left = num;
						c._legendSymbolSize = new RegionSize(0.0, row.maxSymbolHeight);
						foreach (LayoutCell item in row.items)
						{
							IEdgeBox margin = row.margin(item);
							item.View._layout(a, new Rectangle(left + margin.Left, num2 + margin.Top, item.width, row._height() - margin.Top - margin.bottom), c);
							left += item.width + margin.Left + margin.right;
						}
						num2 += row._height();
					}
				}
			}
			else if (columnLayout != null)
			{
				foreach (LegendColumn column in columnLayout.Columns)
				{
					c._legendSymbolSize = new RegionSize(column.maxSymbolWidth, 0.0);
					double top = num2;
					foreach (LayoutCell item2 in column.items)
					{
						IEdgeBox margin2 = column.margin(item2);
						item2.View._layout(a, new Rectangle(num + margin2.Left, top + margin2.Top, column._width() - margin2.Left - margin2.right, item2.height), c);
						top += item2.height + margin2.Top + margin2.bottom;
					}
					num += column._width();
				}
			}
			// Cleared so later rendering does not inherit the last row's or column's symbol size.
			c._legendSymbolSize = null;
		}
	}
	internal abstract class LegendItemsViewBase : LegendContentView, ILegendItemizedContainer, ILegendContainerView, IScrollableView, IRectangleView, IView, IInterfaceQuery, ILayoutable, IMeasurable
	{
		private readonly List<ILegendItemView> itemViews;

		public LegendItemsViewBase(ILegendView a, List<ILegendItemView> b)
			: base(a)
		{
			itemViews = b;
		}

		public virtual void Init(ISize a)
		{
		}

		public virtual ISize calcInnerContentSize()
		{
			return null;
		}

		public ItemizedLegendView _itemizedLegendView()
		{
			return Owner as ItemizedLegendView;
		}

		public List<ILegendItemView> _legendItemViews()
		{
			return itemViews;
		}

		/// <summary>
		/// Defaults to all item views; ItemizedLegendLayout narrows this to the visible ones it
		/// measured.
		/// </summary>
		public virtual List<ILegendItemView> _layoutedLegendItemViews()
		{
			return _legendItemViews();
		}

		/// <summary>
		/// Returns true as soon as one of the shape's four corners lies inside a visible item's
		/// rectangle; only corners are tested. A null list yields false.
		/// </summary>
		public override bool _intersectWith(RotatedShape a)
		{
			List<ILegendItemView> list = _layoutedLegendItemViews();
			if ((list == null ? 0 : 1) == 0)
			{
				return false;
			}
			foreach (ILegendItemView item in list)
			{
				if (((!item._isVisible()) ? true : false) == false)
				{
					IRectangle rectangle = item._rectangle();
					if ((!rectangle.contains(a.leftTop) ? true : false) == false)
					{
						return true;
					}
					if ((!rectangle.contains(a.leftBottom) ? true : false) == false)
					{
						return true;
					}
					if ((!rectangle.contains(a.rightTop) ? true : false) == false)
					{
						return true;
					}
					if (rectangle.contains(a.rightBottom))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Items render after the base overlay, in list order, skipping invisible ones.
		/// </summary>
		protected override void DrawOverlay(IRenderSurface a, IRectangle b, IRenderState c)
		{
			base.DrawOverlay(a, b, c);
			List<ILegendItemView> list = _layoutedLegendItemViews();
			if ((list == null ? 0 : 1) != 0)
			{
				foreach (ILegendItemView item in list)
				{
					if (((!item._isVisible()) ? true : false) == false)
					{
						item._render(a, c);
					}
				}
			}
		}

		/// <summary>
		/// The first visible item that reports a hit wins; the base hit test runs only when no item
		/// matches.
		/// </summary>
		protected override PlotElementInfo HitTestOffset(IPoint a, int b, IPredicate<PlotElementInfo> c)
		{
			List<ILegendItemView> list = _layoutedLegendItemViews();
			if (list != null)
			{
				foreach (ILegendItemView item in list)
				{
					if (((!item._isVisible()) ? true : false) == false)
					{
						PlotElementInfo plotElementInfo = item._hitTest(a, b, c);
						if (plotElementInfo != null)
						{
							return plotElementInfo;
						}
					}
				}
			}
			return base.HitTestOffset(a, b, c);
		}
	}
}
