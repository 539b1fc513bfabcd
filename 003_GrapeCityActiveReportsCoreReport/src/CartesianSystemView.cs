/*
 * Lays out and paints a rectangular coordinate system. A layout policy produces the plot
 * rectangle, and a view-size policy may change the scrollable view size, which triggers one more
 * layout pass. The horizontal and vertical axis views are then laid out, and grid lines are told
 * where axis lines sit. When scrolling is possible, the axes get rectangles tied to the plot, and
 * _scrollTo moves the plot and both axis layouts together. The plot-area style is built once and
 * cached, and _plotLogicRect, set during layout, supplies the bounds for painting the background.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart.Core.Rendering;
using System.Linq;
using GrapeCity.ActiveReports.Core.Rdl.Rendering.Fonts;
using GrapeCity.ActiveReports.Core.Rdl.Rendering.Images;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Keeps the cached style and the logical plot rectangle, which stays all zero until LayoutCore
    /// assigns it.
    /// </summary>
    internal class CartesianSystemView : CartesianSystemBase, ICartesianAxisTraversal, ICartesianCoordinateSystem, ICoordinateSystemView, IView, IInterfaceQuery, IIdentifiable, IDisposableView, IChartBinding, IRectangularBounds, IStyleHolder
    {
        public CartesianSystemView(IPlotView plotView, ICoordinateSystemDefinition coordinateSystemDefinition) : base(plotView, coordinateSystemDefinition) { }

        /// <summary>
        /// Returns true only when the policy yields sizes that differ from the current ones. It
        /// returns false when there is no policy, when both new sizes are zero (the old sizes are
        /// then kept) or when nothing changed. For example, current 0 by 0 and a policy result of
        /// 800 by 0 stores 800 by 0 and returns true.
        /// </summary>
        private bool UpdateViewSize()
        {
            var horizontalSize = _horizontalViewSize;
            var verticalSize = _verticalViewSize;
            var policy = ViewSizeCollection._defaultBuildInViewSizeBuilders()._viewSizePolicy(_getLayoutView(), null, definition._pluginCollection);
            if (policy == null)
                return false;
            var newHorizontalSize = policy.horizontalViewSize(horizontalSize, _getLayoutView(), _plotLogicRect.width);
            var newVerticalSize = policy.verticalViewSize(verticalSize, _getLayoutView(), _plotLogicRect.height);
            // Both sizes being zero counts as no result, so the existing sizes are left untouched.
            if (newHorizontalSize == 0 && newVerticalSize == 0)
                return false;
            if (newHorizontalSize != horizontalSize || newVerticalSize != verticalSize)
            {
                this._horizontalViewSize = newHorizontalSize;
                this._verticalViewSize = newVerticalSize;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Supplies a CartesianAxisLayoutProvider as the fallback layout policy for the base class.
        /// </summary>
        protected override ICoordinateSystemLayoutPolicy CreateFallbackLayoutBuilder()
        {
            return new CartesianAxisLayoutProvider();
        }

        /// <summary>
        /// Order matters: _plotLogicRect must be set before UpdateViewSize reads its width and
        /// height, and the axis layouts must be refilled before axis line positions are read and
        /// before the base lays out the plot.
        /// </summary>
        protected override void LayoutCore(IRenderSurface surface, IRectangle rect, IRenderState state)
        {
            var layoutPolicy = ResolveLayoutBuilder();
            IRectangle plotRect;
            IPlotRects layoutResult;
            CoordinateAxisView horizontalLayout;
            CoordinateAxisView verticalLayout;
            // If the policy returns no plot rectangle, a copy of the full rectangle is used
            // instead.
            plotRect = rect.clone();
            layoutResult = layoutPolicy._layoutCoordinateSystem(surface, rect, state, this);
            this._plotLogicRect = layoutResult._plotLogicRect;
            // A changed view size can change the plot layout, so the policy runs once more; this
            // happens at most once per call.
            if (UpdateViewSize())
            {
                layoutResult = layoutPolicy._layoutCoordinateSystem(surface, rect, state, this);
                this._plotLogicRect = layoutResult._plotLogicRect;
            }
            if (layoutResult._plotRect != null)
            {
                plotRect = layoutResult._plotRect;
            }
            // Both axis layouts are cleared and refilled on every pass so that axes from an
            // earlier layout do not build up; only axes whose scale model has a scale are added.
            horizontalLayout = GetHorizontalAxisLayout();
            horizontalLayout._clear();
            verticalLayout = GetVerticalAxisLayout();
            verticalLayout._clear();
            foreach (var axis in ArrayExtensions.filter<IAxisView>(_getHorizontalAxisViews(), e => e._scaleModel._hasScale()))
            {
                horizontalLayout.AddAxisView(axis);
            }
            foreach (var axis in ArrayExtensions.filter<IAxisView>(_getVerticalAxisViews(), e => e._scaleModel._hasScale()))
            {
                verticalLayout.AddAxisView(axis);
            }
            if (!_canScroll())
            {
                // Each layout gets its own copy of the rectangle, so one layout's changes cannot
                // move the other's bounds.
                verticalLayout._layout(surface, rect.clone(), state);
                horizontalLayout._layout(surface, rect.clone(), state);
            }
            else
            {
                // The margin is the largest label top margin among scaled vertical axes that
                // implement IAxisLabelMeasure; other axes add nothing.
                var topMargin = 0.0;
                foreach (var axis in ArrayExtensions.filter<IAxisView>(_getVerticalAxisViews(), e => e._scaleModel._hasScale()))
                {
                    switch (axis)
                    {
                        case IAxisLabelMeasure measure:
                            topMargin = Math.Max(topMargin, measure._getTopMargin());
                            break;
                    }
                }
                var verticalRect = rect.clone();
                // Vertical axes start above the plot by that margin and span the plot height plus
                // the margin, e.g. plot top 50, height 200 and margin 8 give top 42 and height
                // 208.
                verticalRect.Top = plotRect.Top - topMargin;
                verticalRect.height = plotRect.height + topMargin;
                verticalLayout._layout(surface, verticalRect, state);
                var horizontalRect = rect.clone();
                // Horizontal axes span only the plot's width and keep the outer rectangle's top
                // and height.
                horizontalRect.Left = plotRect.Left;
                horizontalRect.width = plotRect.width;
                horizontalLayout._layout(surface, horizontalRect, state);
            }
            _renderAxisLines(surface);
            // The base lays out the plot in plotRect, which may be smaller than rect.
            base.LayoutCore(surface, plotRect, state);
        }

        /// <summary>
        /// Draws nothing itself. It collects the line position of each axis that reports one, then
        /// passes the vertical axes' positions to every horizontal axis's major and minor grid
        /// lines, and the horizontal positions to the vertical axes' grid lines.
        /// </summary>
        private void _renderAxisLines(IRenderSurface surface)
        {
            var horizontalAxes = ArrayExtensions.asArray<IAxisLabelMeasure>(_getHorizontalAxisViews());
            var verticalAxes = ArrayExtensions.asArray<IAxisLabelMeasure>(_getVerticalAxisViews());
            var verticalLinePositions = new List<double>();
            var horizontalLinePositions = new List<double>();
            foreach (var axis in horizontalAxes)
            {
                var position = axis._getAxisLinePosition(surface);
                if (position != null)
                    horizontalLinePositions.Add(position.Value);
            }
            foreach (var axis in verticalAxes)
            {
                var position = axis._getAxisLinePosition(surface);
                if (position != null)
                    verticalLinePositions.Add(position.Value);
            }
            ArrayExtensions.forEach<IAxisLabelMeasure>(horizontalAxes, axis => {
                ArrayExtensions.forEach<IGridLineView>(axis._majorGridLineViews(), v => v._unvisualizeGridline(verticalLinePositions));
                ArrayExtensions.forEach<IGridLineView>(axis._minorGridLineViews(), v => v._unvisualizeGridline(verticalLinePositions));
            });
            ArrayExtensions.forEach<IAxisLabelMeasure>(verticalAxes, axis => {
                ArrayExtensions.forEach<IGridLineView>(axis._majorGridLineViews(), v => v._unvisualizeGridline(horizontalLinePositions));
                ArrayExtensions.forEach<IGridLineView>(axis._minorGridLineViews(), v => v._unvisualizeGridline(horizontalLinePositions));
            });
        }

        /// <summary>
        /// Skipped during the label pass. Otherwise it paints the plot-area background, drawing the
        /// rectangle only when the fill is not transparent or the stroke width is positive, so an
        /// invisible style produces no draw call.
        /// </summary>
        public override void _renderCartesianSystem(IRenderSurface surface, IRenderState state)
        {
            if (state._renderLabel)
                return;
            // Paired with restoreTransform below so the styling applied here stays within this
            // draw.
            surface.beginTransform();
            StyleBuilder._clearStyle(surface);
            StyleBuilder._applyStyle(surface, _getStyle());
            if (!ColorUtilities._isTransparent(surface.fill) || (surface.strokeWidth != null && surface.strokeWidth > 0))
            {
                surface.drawRect(_getLeft(), _getTop(), _getWidth(), _getHeight(), null, null);
            }
            surface.restoreTransform();
        }

        /// <summary>
        /// Widens the plot list view's rectangle to the vertical axis layout's right edge and
        /// lengthens it to the horizontal axis layout's bottom edge. For example, a rectangle right
        /// of 300 and a vertical layout right of 330 add 30 to the width.
        /// </summary>
        protected override IRectangle GetPlotRectangle()
        {
            var rect = plotListView._getRectangle();
            var horizontalLayout = GetHorizontalAxisLayout();
            var verticalLayout = GetVerticalAxisLayout();
            return new Rectangle(
                rect.Left,
                rect.Top,
                rect.width + (verticalLayout._getRectangle().right - rect.right),
                rect.height + (horizontalLayout._getRectangle().bottom - rect.bottom));
        }

        /// <summary>
        /// Built on the first call and then cached: a default border stroke and no fill are applied
        /// first, and the definition's inner plot-area style is applied over them, so its values
        /// win.
        /// </summary>
        public IStyle2 _getStyle()
        {
            if (null == this._style)
            {
                this._style = StyleBuilder._buildStyle(default(double?), null, default(double?), null, default(double?), null, default(bool?));
                {
                    StyleBuilder._applyStrokeStyle(this._style, BorderStyles._defaultBorderStyle());
                    StyleBuilder._applyFill(this._style, ChartColor.None());
                    ChartOptionConverter._applyStyleOption(this._style, _getDefinition()._getPlotAreaOption().innerPlotAreaStyle);
                }
            }
            return this._style;
        }

        /// <summary>
        /// These bounds come from the logical plot rectangle set in LayoutCore and are all zero
        /// before layout.
        /// </summary>
        public double _getLeft() => _plotLogicRect.Left;
        public double _getTop() => _plotLogicRect.Top;
        public double _getWidth() => _plotLogicRect.width;
        public double _getHeight() => _plotLogicRect.height;
        public virtual string _getLayoutType() => "RectangularCoordinateSystem";

        /// <summary>
        /// Visits horizontal axis views in order and stops before the next axis once a non-null
        /// context has _cancel set; an axis that is not an IAxisLabelMeasure is passed as null.
        /// </summary>
        public void _traverseHorizontalAxisView<TContext>(IViewVisitor<IAxisLabelMeasure, TContext> visitor, TContext context) where TContext : IEventState
        {
            foreach (var axis in _getHorizontalAxisViews())
            {
                if (context != null)
                {
                    if (context._cancel)
                        return;
                }
                visitor.Invoke(axis as IAxisLabelMeasure, context);
            }
        }

        /// <summary>
        /// Same rules as the horizontal traversal, applied to the vertical axis views.
        /// </summary>
        public void _traverseVerticalAxisView<TContext>(IViewVisitor<IAxisLabelMeasure, TContext> visitor, TContext context) where TContext : IEventState
        {
            foreach (var axis in _getVerticalAxisViews())
            {
                if (context != null)
                {
                    if (context._cancel)
                        return;
                }
                visitor.Invoke(axis as IAxisLabelMeasure, context);
            }
        }

        /// <summary>
        /// The plot scrolls in both directions, while horizontal axes follow only x and vertical
        /// axes only y, keeping each axis aligned with the plot.
        /// </summary>
        public override void _scrollTo(double x, double y)
        {
            plotListView._scrollTo(x, y);
            GetHorizontalAxisLayout()._scrollTo(x, 0);
            GetVerticalAxisLayout()._scrollTo(0, y);
        }

        private IStyle2 _style;
        private IRectangle _plotLogicRect = new Rectangle(0, 0, 0, 0);
    }
}
