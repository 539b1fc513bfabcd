/*
 * Lays out a treemap node's children inside its own layout rectangle using a squarified algorithm,
 * then draws the node either as a filled leaf or as a header band with its visible children on
 * top. ResetLayoutData reserves header space for the data label, sorts the children by descending
 * layout value and keeps those the visibility and filter policies allow. LayoutVisiblePoints then
 * calls _squarifiedLayout on the remaining area strip by strip, and each placed child receives
 * _setLayoutRectangle followed by a recursive _layout. Two rectangles are kept per node:
 * _layoutRectangle comes from layout, while _rectangle drives drawing and the hit shape;
 * ResetLayoutData copies the first into the second, and _scaleByParent can remap it into the
 * parent's drawing rectangle. Draw wraps _drawInternal between ApplyInteractionState and
 * ResetInteractionState, which set and clear flags on the shared render state.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal partial class TreeMapPointView : HierarchicalPointAbstraction<ITreeMapPlotView, ITreeMapPointView>, ITreeMapPointView, IHierarchyPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IRectangleView, IDrawable
	{
		/// <summary>
		/// Holds this view as a drawable; RenderContent flushes it, _hitTest tests containment
		/// against it and queryInterface returns it for one name.
		/// </summary>
		private readonly ElementCollection _shapePool;
		private readonly AdornerLocator _adornerBuilder;
		private bool? _showDataLabel;
		/// <summary>
		/// Cache for _getContent; computed on the first request and returned unchanged afterwards.
		/// </summary>
		private string _content;
		/// <summary>
		/// Header label built by CreateHeader after conditional formatting; null when the content
		/// text is null or empty.
		/// </summary>
		private ITextPointView _dataLabel;
		/// <summary>
		/// Drawing rectangle, used by _shape, _contains, _drawInternal's size check and
		/// _scaleByParent.
		/// </summary>
		private IRectangle _rectangle;
		/// <summary>
		/// Rectangle assigned by the parent's layout; ResetLayoutData copies it into _rectangle and
		/// partitions it among the children.
		/// </summary>
		private IRectangle _layoutRectangle;
		/// <summary>
		/// Children that passed the visibility and filter policies, in sorted order; rebuilt as a
		/// new list on every ResetLayoutData.
		/// </summary>
		private List<ITreeMapPointView> _visiblePoints;
		/// <summary>
		/// Height of the header band in layout units; subtracted from the top of the layout
		/// rectangle to get the children's area.
		/// </summary>
		private double _headerHeight;
		private bool _isHeaderShown;

		public TreeMapPointView(ITreeMapPlotView host,
			ITreeMapPointView parent, IHierarchyValueNode data, IPointStyleBuilder styleBuilder)
			: base(host, parent, data, styleBuilder)
		{
			_adornerBuilder = DefaultAdornerBuilder._getDefaultBuilderCallback();
			_rectangle = new Rectangle(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
			_layoutRectangle = new Rectangle(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
			_visiblePoints = new List<ITreeMapPointView>();
			_headerHeight = ChartDataLoader.GetDoubleValue(0);
			_isHeaderShown = ChartDataLoader.GetIntValue(0) != 0;
			// The drawables array is sized by a loader value and this view is stored at a loader
			// index before the array is wrapped in the element collection.
			IDrawable[] drawables = new IDrawable[ChartDataLoader.GetIntValue(1)];
			drawables[ChartDataLoader.GetIntValue(0)] = this;
			_shapePool = new ElementCollection(drawables);
		}
		//
		public override IShape _shape()
		{
			return RotatedShapeBuilder._defaultShapeBuilder._BuildRectangleShapeFromRect(_rectangle);
		}
		//
		public ITreeMapPointView _clone()
		{
			// The clone has no parent and no style builder, and copies only a copy of the drawing
			// rectangle and the visibility flag; layout rectangle, label and visible children are
			// not carried over.
			TreeMapPointView newTreeMapPointView = new TreeMapPointView(Owner, null, model, null);
			newTreeMapPointView._setRectangle(_rectangle.clone());
			newTreeMapPointView._visible = _visible;
			return newTreeMapPointView;
		}
		//
		public override List<IPoint> _getAdornerLocations()
		{
			return CreateAdornerLocations();
		}
		//
		public void Draw(IRenderSurface renderer, IRenderState context)
		{
			ApplyInteractionState(context);

			var host = Owner;

			// Only when not hovered, when the host has no root treemap view and when this node has
			// a parent is the drawing rectangle remapped into the parent's current drawing
			// rectangle.
			if (!_isHover() && host._getRootTreeMapPointView() == null && _parentPointView != null)
			{
				_scaleByParent();
			}

			_drawInternal(renderer, context, this._getRectangle(), ChartDataLoader.GetIntValue(1) != 0);

			ResetInteractionState(context);
		}
		//
		public void _drawInternal(IRenderSurface renderer, IRenderState context, IRectangle rectangle, bool applyStyle = true)
		{
			// An invisible node returns at once, so none of its children are drawn through it
			// either.
			if ((!_isVisible() ? 0 : 1) == 0)
			{
				return;
			}
			// The size check uses this node's own drawing rectangle, not the rectangle argument,
			// so a degenerate _rectangle suppresses drawing whatever is passed in.
			if (_rectangle.width <= ChartDataLoader.GetDoubleValue(0) || _rectangle.height <= ChartDataLoader.GetDoubleValue(0))
			{
				return;
			}
			// A non-root node with no visible children is drawn as a leaf: styled, filled over the
			// whole rectangle, with its label inside, and the method returns before the child
			// loop.
			if (_visiblePoints.Count <= ChartDataLoader.GetIntValue(0) && _parentPointView != null)
			{
				var _dt = CalculateStyle(context, applyStyle);
				//
				StyleBuilder._applyAllStyle(renderer, _dt);
				renderer.drawRect(rectangle.Left, rectangle.Top, rectangle.width, rectangle.height, null, null);

				if (_dataLabel != null)
				{
					_dataLabel.renderByPointRect(renderer, rectangle, _dt);
				}
				return;
			}
			//
			if (_dataLabel != null && _children.Count > ChartDataLoader.GetIntValue(0) && _isHeaderShown)
			{
				var headerStyle = CalculateStyle(context, applyStyle);
				StyleBuilder._applyAllStyle(renderer, headerStyle);
				// The header band is scaled to the given rectangle; see GetHeaderRectangle.
				var headerRect = GetHeaderRectangle(rectangle);
				//
				renderer.beginTransform();
				renderer.stroke = new ChartColor(TextResources.DecodeText("", 63533));
				renderer.drawRect(headerRect.Left, headerRect.Top, headerRect.width, headerRect.height, null, null);
				renderer.restoreTransform();
				//
				renderer.beginTransform();
				renderer.fill = new ChartColor(TextResources.DecodeText("", 63533));
				renderer.drawRect(rectangle.Left, rectangle.Top, rectangle.width, rectangle.height, null, null);
				renderer.restoreTransform();
				//
				_dataLabel.renderByHeaderRect(renderer, headerRect, headerStyle);
			}
			//
			foreach (var p in _visiblePoints)
			{
				p._render(renderer, context);
			}
		}
		//
		public bool _contains(IPoint p)
		{
			return _rectangle.contains(p);
		}
		//
		public bool _cutOff()
		{
			return ChartDataLoader.GetIntValue(0) != 0;
		}
		//
		public void _scaleByParent()
		{
			// Maps the child's position within the parent's layout rectangle into the parent's
			// drawing rectangle. Example: parent layout (0,0,100,100), parent drawing
			// (50,50,200,200), child layout (10,20,30,40) gives offsetX 10*200/100+50=70, offsetY
			// 20*200/100+50=90, w 60, h 80.
			var parentRect = this._parentPointView._getLayoutRectangle();
			var pRect = this._parentPointView._getRectangle();
			var scaleRect = this._getLayoutRectangle();
			//
			var offsetX = (scaleRect.Left - parentRect.Left) * pRect.width / parentRect.width + pRect.Left;
			var offsetY = (scaleRect.Top - parentRect.Top) * pRect.height / parentRect.height + pRect.Top;
			//
			var w = scaleRect.width * pRect.width / parentRect.width;
			var h = scaleRect.height * pRect.height / parentRect.height;
			//
			if (!(double.IsNaN(w) || double.IsNaN(h)))
			{
				this._rectangle = new Rectangle(offsetX, offsetY, w, h);
			}
		}
		//
		protected override void RenderContent(IRenderSurface renderer, IRenderState context)
		{
			if (model.GetRoot() == null || !this._isVisible())
			{
				return;
			}

			// During an ignored render pass, selected, hovered or floated views skip their content
			// here.
			if (context._ignored && (this._isSelected() || this._isHover() || this._floated))
			{
				return;
			}

			renderer.beginTransform();

			_shapePool._flush(renderer, context);

			renderer.restoreTransform();
		}
		//
		protected override IHierarchyPointView CreateChildView(IHierarchyValueNode data)
		{
			// Deep children with a null key get no view; callers receive null for them.
			if (data._depth() > ChartDataLoader.GetIntValue(1) && data.Key == null)
			{
				return null;
			}

			TreeMapPointView treeMapPointView = new TreeMapPointView(Owner, this, data, null);
			return treeMapPointView;
		}
		//
		protected ITextPointView CreateHeader()
		{
			var content = _getContent();
			var flag = content != null && content != "";
			//
			if (flag)
			{
				return new DataLabel3(this, content);
			}

			return null;
		}
		//
		protected override void ResetLayoutData(IRenderSurface renderer, IRenderState context)
		{
			// The drawing rectangle starts each layout as a copy of the layout rectangle, so any
			// earlier scaling is discarded.
			_rectangle = _layoutRectangle.clone();
			_visiblePoints = new List<ITreeMapPointView>();
			_headerHeight = ChartDataLoader.GetDoubleValue(0);
			_isHeaderShown = ChartDataLoader.GetIntValue(0) != 0;
			_showDataLabel = null;
			//
			if (_layoutRectangle.width <= ChartDataLoader.GetDoubleValue(0)
				|| _layoutRectangle.height <= ChartDataLoader.GetDoubleValue(0)
				|| (_parentPointView != null && !_parentPointView._isVisible()))
			{
				foreach (var child in _children)
				{
					var hidden = child as ITreeMapPointView;
					hidden._setLayoutRectangle(new Rectangle(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0)));
					hidden._layout(renderer, context);
				}
				return;
			}

			if (_children.Count <= ChartDataLoader.GetIntValue(0))
			{
				return;
			}
			//
			var contentRectangle = _layoutRectangle.clone();
			if (_dataLabel != null)
			{
				// This aliases _layoutRectangle rather than copying it; it is only read here.
				var headerRectangle = _layoutRectangle;
				ISize headerSize = _dataLabel._measureSize(renderer, headerRectangle.width);
				// The measured label height, scaled by a loader factor, becomes the header band
				// height; the header flag then depends on whether that band is taller than the
				// available height.
				_headerHeight = headerSize.height * ChartDataLoader.GetDoubleValue(53);
				_isHeaderShown = (_headerHeight > headerRectangle.height ? 1 : 0) == ChartDataLoader.GetIntValue(0);
				//
				contentRectangle = new Rectangle(
					headerRectangle.Left,
					headerRectangle.Top + _headerHeight,
					headerRectangle.width,
					headerRectangle.height - _headerHeight
				);
			}
			//
			if (!(contentRectangle.height > ChartDataLoader.GetDoubleValue(0)))
			{
				foreach (var child in _children)
				{
					var hidden = child as ITreeMapPointView;
					hidden._setLayoutRectangle(new Rectangle(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0)));
					hidden._layout(renderer, context);
				}
				return;
			}

			var comparer = new LayoutComparer();
			IPointVisibilityPolicy visibilityPolicy = Owner._getPointVisibilityPolicy();
			double layoutDefaultValue = ChartDataLoader.GetDoubleValue(0);
			comparer.view = Owner._getPointViewLayoutPolicy();

			// Sorts a slice of the children, not _children itself; the comparer returns second
			// minus first, so larger layout values come first when a positive result places the
			// first argument after the second.
			var sortedChildren = ArrayExtensions.Sort(ArrayExtensions.slice(_children),
				new Func<IHierarchyPointView, IHierarchyPointView, double>(comparer.CompareVisualValues));

			foreach (var child in sortedChildren)
			{
				var t = child as ITreeMapPointView;

				// Accepted children add their layout value to the total that LayoutVisiblePoints
				// divides the area by; rejected children collapse to an empty rectangle and are
				// laid out so their subtrees collapse too.
				if (visibilityPolicy._shouldVisible(t) && !comparer.view._shouldFilter(t))
				{
					_visiblePoints.Add(t);
					//
					layoutDefaultValue += comparer.view._getLayoutVisualValue(t);
					continue;
				}
				//
				t._setLayoutRectangle(new Rectangle(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0)));

				t._layout(renderer, context);
			}
			//
			if (_visiblePoints.Count <= ChartDataLoader.GetIntValue(0))
			{
				_isHeaderShown = ChartDataLoader.GetIntValue(0) != 0;
				return;
			}
			//
			LayoutVisiblePoints(renderer, context, contentRectangle, layoutDefaultValue, _visiblePoints, comparer.view);
		}
		//
		protected override List<IPoint> CreateAdornerLocations()
		{
			return _adornerBuilder._buildAdornerLocations(this);
		}
		//
		private List<IRectangle> _squarifiedLayout(IRectangle bounds, double scale, int start, List<ITreeMapPointView> items,
			IHierarchyPointLayoutPolicy layoutPolicy)
		{
			double width;
			double height;
			List<IRectangle> list = new List<IRectangle>();
			double sum = ChartDataLoader.GetDoubleValue(0);
			double bestRatio = ChartDataLoader.GetDoubleValue(0);
			int end = start;
			while (end < items.Count)
			{
				ITreeMapPointView pointItem = ArrayExtensions.Get(items, end);
				width = ChartDataLoader.GetDoubleValue(0);
				height = ChartDataLoader.GetDoubleValue(0);

				if (bounds.height < bounds.width)
				{
					// column laid out from the left edge
					sum += layoutPolicy._getLayoutVisualValue(pointItem);
					width = sum * scale / bounds.height;
					// The ratio is judged on the first item of the strip only; the other items get
					// their own heights in the loop below.
					height = layoutPolicy._getLayoutVisualValue(ArrayExtensions.Get(items, start)) * scale / width;
					var ratio = height > width ? height / width : width / height;
					// bestRatio starts at the same loader value it is compared with here, so the
					// first item of a strip is always accepted.
					if (bestRatio != ChartDataLoader.GetDoubleValue(0)
						&& !(MathHelper.abs(ratio - ChartDataLoader.GetDoubleValue(1)) < MathHelper.abs(bestRatio - ChartDataLoader.GetDoubleValue(1))))
					{
						return list;
					}
					bestRatio = ratio;
					// The list is emptied and rebuilt for the whole strip each time an item is
					// added.
					ArrayExtensions.setLength(list, ChartDataLoader.GetDoubleValue(0));
					//
					for (var j = start; j <= end; j += ChartDataLoader.GetIntValue(1))
					{
						var itemHeight = layoutPolicy._getLayoutVisualValue(ArrayExtensions.Get(items, j)) * scale / width;
						IRectangle item;
						if (j == start)
						{
							item = new Rectangle(bounds.Left, bounds.Top, width, height);
						}
						else
						{
							// Items after the first are stacked directly below the previous
							// rectangle in the column, each sized by its own value.
							var previous = ArrayExtensions.Get(list, j - start - ChartDataLoader.GetIntValue(1));
							item = new Rectangle(previous.Left, previous.bottom, width, itemHeight);
						}
						ArrayExtensions.Push(list, new IRectangle[] { item });
					}
				}
				else
				{
					// row laid out from the top edge
					sum += layoutPolicy._getLayoutVisualValue(pointItem);
					height = sum * scale / bounds.width;
					width = layoutPolicy._getLayoutVisualValue(ArrayExtensions.Get(items, start)) * scale / height;
					var ratio = height > width ? height / width : width / height;
					if (bestRatio != ChartDataLoader.GetDoubleValue(0)
						&& !(MathHelper.abs(ratio - ChartDataLoader.GetDoubleValue(1)) < MathHelper.abs(bestRatio - ChartDataLoader.GetDoubleValue(1))))
					{
						return list;
					}
					bestRatio = ratio;
					ArrayExtensions.setLength(list, ChartDataLoader.GetDoubleValue(0));
					//
					for (var j = start; j <= end; j += ChartDataLoader.GetIntValue(1))
					{
						var itemWidth = layoutPolicy._getLayoutVisualValue(ArrayExtensions.Get(items, j)) * scale / height;
						IRectangle item;
						if (j == start)
						{
							item = new Rectangle(bounds.Left, bounds.Top, width, height);
						}
						else
						{
							// In a row, items after the first sit directly to the right of the
							// previous rectangle.
							var previous = ArrayExtensions.Get(list, j - start - ChartDataLoader.GetIntValue(1));
							item = new Rectangle(previous.right, previous.Top, itemWidth, height);
						}
						ArrayExtensions.Push(list, new IRectangle[] { item });
					}
				}
				end += ChartDataLoader.GetIntValue(1);
			}
			return list;
		}
		//
		private IRectangle GetHeaderRectangle(IRectangle rectangle)
		{
			// Scales the header height by the drawing-to-layout height ratio; example: header 20,
			// layout height 100, drawing height 200 gives 40. A zero layout height gives a loader
			// value instead of dividing by zero.
			IRectangle header = rectangle.clone();
			header.height = _layoutRectangle.height == ChartDataLoader.GetDoubleValue(0)
				? ChartDataLoader.GetDoubleValue(0)
				: _headerHeight * header.height / _layoutRectangle.height;
			return header;
		}
		//
		private void LayoutVisiblePoints(IRenderSurface renderer, IRenderState context, IRectangle bounds, double totalValue,
			List<ITreeMapPointView> points, IHierarchyPointLayoutPolicy layoutPolicy)
		{
			// scale is area per unit of value; example: 100 by 50 with total 10 gives 500, so an
			// item of value 4 receives 2000 square units.
			IRectangle remaining = bounds.clone();
			int index = ChartDataLoader.GetIntValue(0);
			double scale = remaining.width * remaining.height / totalValue;
			// Strips are laid until every point is placed or the remaining area is empty; points
			// still unplaced at that point get no new layout rectangle here.
			while (index < points.Count && !PolygonHelper.IsEmptyRect(remaining))
			{
				List<IRectangle> rectangles = _squarifiedLayout(remaining, scale, index, points, layoutPolicy);
				foreach (IRectangle rectangle in rectangles)
				{
					// The space policy receives the whole content bounds along with the strip
					// rectangle, and each child is laid out recursively as soon as it is placed.
					IRectangle pointRectangle = _calculatePointLayoutRectangle(rectangle, bounds);
					ArrayExtensions.Get(points, index)._setLayoutRectangle(pointRectangle);
					ArrayExtensions.Get(points, index)._layout(renderer, context);
					index += ChartDataLoader.GetIntValue(1);
				}
				// The strip's union is cut from the remaining area to give the area for the next
				// strip.
				IRectangle used = RectangleUtil._unionOfRectangles(ArrayExtensions.toArray(rectangles));
				remaining = _getFillRectangle(used, remaining);
			}
		}
		//
		private IRectangle _getFillRectangle(IRectangle used, IRectangle bounds)
		{
			IRectangle result = null;
			// A strip spanning the full width, within a loader tolerance, leaves the area below
			// it; otherwise the area to its right remains. Example: column (0,0,40,50) in bounds
			// (0,0,100,50) leaves (40,0,60,50).
			if (MathHelper.abs(used.width - bounds.width) <= ChartDataLoader.GetDoubleValue(92))
			{
				result = new Rectangle(used.Left,
						  used.bottom,
						  used.width,
						  bounds.bottom - used.bottom);
			}
			else
			{
				result = new Rectangle(used.right,
						  used.Top,
						  bounds.right - used.right,
						  used.height);
			}
			return result;
		}
		//
		private IRectangle _calculatePointLayoutRectangle(IRectangle layoutItem, IRectangle layout)
		{
			// Without a point space policy on the plot, the strip rectangle is used as is.
			IDonutShapeBuilder spacePolicy = (_getPlotView() as ITreeMapPlotView)._getPointSpacePolicy();
			if (spacePolicy != null)
			{
				return spacePolicy._calcTreeMapPointLayoutRectangleWithSpace(layoutItem, layout);
			}
			return layoutItem;
		}
		//
		private string _getContent()
		{
			if (_content == null)
			{
				// The template comes from the point's own template text or, failing that, a legend
				// template built from the text encodings; with no encodings it stays null when
				// passed to the parser.
				List<IAggregatedFieldEncoding> encodings = Owner._getDefinition()._getEncodingsDefinition()._textEncodingDefinitions;
				string template = null;
				if (encodings != null && encodings.Count > ChartDataLoader.GetIntValue(0))
				{
					template = GetTemplateText();
					if (template == null)
					{
						template = BuildLegendTemplate(encodings);
					}
				}
				TemplateParser parser = TemplateParser._defaultSyntaxEngine();
				ITemplateExpression expression = parser.parse(template);
				List<IPluginConfig> plugins = GetPlotDefinition()._plotConfigOption.plugins;
				PluginCollection pluginCollection = GetPlotDefinition()._pluginCollection;
				var valueProvider = new HierarchicalTokenValueProvider(this, encodings, Owner._stringFormatting(), this);
				string text = parser.evaluate(expression, new FormatContext(valueProvider, this, this), plugins, pluginCollection);
				// The evaluated text is split into lines and joined with a decoded separator
				// before being cached.
				_content = ArrayExtensions.Join(_toLines(text), TextResources.DecodeText("", 60289));
			}
			return _content;
		}
		//
		private void ApplyInteractionState(IRenderState state)
		{
			// The hover flag is raised only for a hovered node with a label and children;
			// selection is raised when the plot area has a selection and either this node or the
			// state is already selected.
			if (_isHover() && _dataLabel != null && _children.Count > ChartDataLoader.GetIntValue(0))
			{
				state._hovered = ChartDataLoader.GetIntValue(1) != 0;
			}
			if (state.hasSelectionInPlotArea && (_isSelected() || state.selected))
			{
				state.selected = ChartDataLoader.GetIntValue(1) != 0;
			}
		}
		//
		private void ResetInteractionState(IRenderState state)
		{
			// The hover flag is lowered for any node with a label and children, hovered or not;
			// selection is lowered only when this node is selected.
			if (_dataLabel != null && _children.Count > ChartDataLoader.GetIntValue(0))
			{
				state._hovered = ChartDataLoader.GetIntValue(0) != 0;
			}
			if (_isSelected())
			{
				state.selected = ChartDataLoader.GetIntValue(0) != 0;
			}
		}
		//
		private IStyle2 CalculateStyle(IRenderState state, bool applyExternalStyle = true)
		{
			// External style is layered over the computed style only when requested.
			IStyle2 style = _calculateStyle(state);
			if (applyExternalStyle)
			{
				StyleBuilder._applyAllStyle(style, _externalStyle);
			}
			return style;
		}
		//
		public ITreeMapPointView _getParentPointView()
		{
			return _parentPointView;
		}
		//
		public IRectangle _getLayoutRectangle()
		{
			return _layoutRectangle;
		}
		//
		public void _setLayoutRectangle(IRectangle rectangle)
		{
			// Both rectangle setters reset adorner locations so they are rebuilt for the new
			// geometry.
			_layoutRectangle = rectangle;
			ResetAdornerLocations();
		}
		//
		public bool _showHeader()
		{
			return _isHeaderShown;
		}
		//
		public IRectangle _calculateContentRectangle()
		{
			// Same content area that ResetLayoutData computes: the layout rectangle minus the
			// header band at the top.
			IRectangle layout = _layoutRectangle;
			double headerHeight = _headerHeight;
			return new Rectangle(layout.Left, layout.Top + headerHeight, layout.width, layout.height - headerHeight);
		}
		//
		public IRectangle _getRectangle()
		{
			return _rectangle;
		}
		//
		public void _setRectangle(IRectangle rectangle)
		{
			_rectangle = rectangle;
			ResetAdornerLocations();
		}
		//
		public override void _afterApplyConditionFormattingRules()
		{
			// Recreates the header label; _getContent returns its cached text after the first
			// call.
			_dataLabel = CreateHeader();
		}
		//
		public override bool _isVisible()
		{
			// A hidden parent hides the whole subtree, checked recursively up the chain.
			if (_parentPointView != null && !_parentPointView._isVisible())
			{
				return ChartDataLoader.GetIntValue(0) != 0;
			}
			if (!CanBeVisible())
			{
				return ChartDataLoader.GetIntValue(0) != 0;
			}
			return base._isVisible();
		}
		//
		public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> predicate)
		{
			// Hit testing requires a matching z level and containment in the shape pool, then asks
			// children first so the deepest containing view wins; only then is this node's own hit
			// offered to the predicate.
			if (_zLevel != zLevel)
			{
				return null;
			}
			if (!_shapePool.contains(point))
			{
				return null;
			}
			foreach (var child in _children)
			{
				var childHit = child._hitTest(point, zLevel, predicate);
				if (childHit != null)
				{
					return childHit;
				}
			}
			var hit = new PlotElementInfo(point, this, this, (ElementType)ChartDataLoader.GetIntValue(19), null);
			if (predicate != null && !predicate.predicate(hit))
			{
				return null;
			}
			return hit;
		}
		//
		public override ILabelElement dataLabel { get => _dataLabel as ILabelElement; }
		//
		public override IInterfaceQuery queryInterface(string name)
		{
			if (name == TextResources.DecodeText("", 63516))
			{
				return _shapePool;
			}
			return base.queryInterface(name);
		}
		//
		private sealed class LayoutComparer
		{
			public IHierarchyPointLayoutPolicy view;

			internal double CompareVisualValues(IHierarchyPointView first, IHierarchyPointView second)
			{
				return view._getLayoutVisualValue(second) - view._getLayoutVisualValue(first);
			}
		}
	}
}
