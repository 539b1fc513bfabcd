/*
 * A rectangular chart view whose subclasses supply the plot-area layout, the content drawing, the
 * padding, the id and the view name. _layout records the bounds, their edges and the inner content
 * rectangle, and _render later draws from those stored values. A view must therefore be laid out
 * before it is rendered if the drawn sizes are to be current. The child plot views are built on
 * first request and cached; layout data and disposal are passed on to them. Hit tests and
 * interface queries return null unless overridden.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// A rectangular view of the chart that holds the layout views built from its definition (one
    /// per layout definition). It lays them out inside its border and padding, draws its background
    /// and border, then its content, and hands hit tests and disposal on to them.
    /// </summary>
    internal abstract class ViewBase<TOwner, TDefinition> : IRectangleView, IView, IInterfaceQuery, ILayoutable, IDisposableView, IRectangularBounds, IStyleHolder, IMarkerView
        where TOwner : IView where TDefinition : IChartModel
    {
        protected readonly TOwner Owner;
        protected readonly TDefinition _definition;
        protected IStyle2 _style;
        /// <summary>
        /// Set by _layout to the bounds less border and padding; RenderSelection draws the content
        /// into it.
        /// </summary>
        protected IRectangle _contentRectangle;
        private IRectangle rectangle;
        private List<IPlotView> layoutViews;
        /// <summary>
        /// Copies of the bounds' edges taken at layout time; _render draws the background rectangle
        /// from these fields, not from the stored rectangle.
        /// </summary>
        private double left;
        private double top;
        private double width;
        private double height;

        protected ViewBase(TOwner owner, TDefinition definition)
        {
            Owner = owner;
            _definition = definition;
            // A new view is visible, and both rectangles hold the shared read-only rectangle until
            // the first layout replaces them.
            _visible = true;
            rectangle = Rectangle.ReadOnlyRect;
            _contentRectangle = Rectangle.ReadOnlyRect;
        }

        public IMatrix _transform { get; set; }

        public bool _visible { get; set; }

        public int _zLevel { get; set; }

        public int _zIndex { get; set; }

        public abstract IPlotView2 _getPlotAreaView();

        public abstract string GetId();

        protected abstract string GetViewName();

        protected abstract void LayoutPlotArea(IRenderSurface surface, IRectangle rectangle, IRenderState state);

        /// <summary>
        /// Null means no padding, so GetInnerRectangle removes only the border.
        /// </summary>
        protected virtual PaddingOption3 GetPadding()
        {
            return null;
        }

        protected virtual void RenderContent(IRenderSurface surface, IRectangle rectangle, IRenderState state)
        {
        }

        /// <summary>
        /// Draws the content within the rectangle left by the last layout.
        /// </summary>
        protected virtual void RenderSelection(IRenderSurface surface, IRenderState state)
        {
            RenderContent(surface, _contentRectangle, state);
        }

        /// <summary>
        /// The views of the layout definitions, built on first use.
        /// </summary>
        public List<IPlotView> _getLayoutViews()
        {
            // Built once and then reused, so every later call returns the same list.
            if (layoutViews == null)
            {
                layoutViews = new List<IPlotView>();
                // The container is null when the subclass does not implement IPlotAreaContainer,
                // and each definition then receives null.
                IPlotAreaContainer container = this as IPlotAreaContainer;
                _definition._traverseLayoutDefinition(definition =>
                {
                    IPlotView view = definition._createView(container);
                    // A definition that creates no view is skipped, so the list can be shorter
                    // than the number of layout definitions.
                    if (view != null)
                    {
                        layoutViews.Add(view);
                    }
                });
            }
            return layoutViews;
        }

        public virtual IStyle2 _getStyle()
        {
            if (_style == null)
            {
                // With every argument unset this builds a default style, so a view without its own
                // style still has one to apply and measure its border by.
                _style = StyleBuilder._buildStyle(default(double?), null, null, null, null, null, default(bool?));
            }
            return _style;
        }

        public virtual void _layoutData()
        {
            foreach (IPlotView view in _getLayoutViews())
            {
                view._layoutData();
            }
        }

        public virtual void _layout(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            // The edges are stored separately because _render draws the background from them.
            _setRectangle(bounds);
            left = bounds.Left;
            top = bounds.Top;
            width = bounds.width;
            height = bounds.height;
            // The content rectangle must be computed before LayoutPlotArea, which receives it, and
            // before RenderSelection, which reads it later.
            _contentRectangle = GetInnerRectangle(bounds);
            LayoutPlotArea(surface, _contentRectangle, state);
        }

        /// <summary>
        /// The bounds less the border (the stroke width on each side) and the padding.
        /// </summary>
        protected IRectangle GetInnerRectangle(IRectangle bounds)
        {
            IRectangle inner = bounds.clone();
            double? strokeWidth = _getStyle().strokeWidth;
            // A null, zero or negative stroke width leaves the bounds as they are.
            if (strokeWidth != null && strokeWidth > 0)
            {
                inner.inflate(-strokeWidth.Value, -strokeWidth.Value);
            }
            PaddingOption3 padding = GetPadding();
            if (padding != null)
            {
                // The padding moves the origin in and takes both sides from the size. For example,
                // padding 5 left, 5 right, 3 top and 3 bottom turns an inner rectangle of 96 by 46
                // at (2, 2) into 86 by 40 at (7, 5).
                inner = new Rectangle(inner.Left + padding.left.value, inner.Top + padding.top.value, inner.width - padding.left.value - padding.right.value, inner.height - padding.top.value - padding.bottom.value);
            }
            return inner;
        }

        public void _render(IRenderSurface surface, IRenderState state)
        {
            IRectangle bounds = _getRectangle();
            // Nothing is drawn for a hidden view or for a rectangle with no width or height.
            if (bounds.width <= 0 || bounds.height <= 0 || !_isVisible())
            {
                return;
            }
            surface.drawGroup(GetViewName(), null, _transform, group =>
            {
                group.beginTransform();
                StyleBuilder._applyStyle(group, _getStyle());
                // The background is drawn only in the pass for this view's own z-level, and only
                // when it would show: a fill that isn't transparent, or a stroke.
                if (_zLevel == state._currentZLevel && (!ColorUtilities._isTransparent(group.Fill) || group.strokeWidth > 0))
                {
                    // Inset by half the stroke so that a stroke centred on the edge ends at the
                    // view's bounds. With left 0, width 100 and stroke 2, the rectangle starts at
                    // 1 with width 98.
                    double border = group.strokeWidth ?? 0;
                    group.drawRect(left + border / 2, top + border / 2, width - border, height - border, null, null);
                }
                group.restoreTransform();
                RenderSelection(group, state);
            });
        }

        public virtual PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> predicate)
        {
            return null;
        }

        public IView _getOwnerView()
        {
            return Owner;
        }

        public bool _isVisible()
        {
            return _visible;
        }

        public IRectangle _getRectangle()
        {
            return rectangle;
        }

        public void _setRectangle(IRectangle value)
        {
            rectangle = value.clone();
        }

        public double _getLeft()
        {
            return left;
        }

        public double _getTop()
        {
            return top;
        }

        public double _getWidth()
        {
            return width;
        }

        public double _getHeight()
        {
            return height;
        }

        /// <summary>
        /// The view draws no symbol of its own.
        /// </summary>
        public string _getDefaultShape()
        {
            return null;
        }

        public ISymbolDefinition _symbolDefinition()
        {
            return null;
        }

        public ISymbol _symbol()
        {
            return null;
        }

        /// <summary>
        /// Only views already built are disposed; disposing does not call _getLayoutViews, so it
        /// never builds them.
        /// </summary>
        public virtual void dispose()
        {
            if (layoutViews != null)
            {
                foreach (IPlotView view in layoutViews)
                {
                    view.dispose();
                }
            }
        }

        public virtual IInterfaceQuery queryInterface(string name)
        {
            return null;
        }
    }
}
