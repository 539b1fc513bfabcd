/*
 * Manages a plot-area pane that groups plot views under coordinate-system views and passes layout,
 * rendering, hit testing, selection queries and traversal on to them. Loading a data source
 * rebuilds the coordinate-system views from the area definition. Definitions that share a type and
 * both alignments are merged into one view. One plot view is then built per plot definition and
 * attached to the matching view. Plot views nested inside points' layout lists are reached through
 * each point's layout list, so selection, traversal and plot collection also cover charts drawn
 * inside data points.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class CoordinateSystemsPaneView<TContainer, TDefinition> : PlotElementView<TContainer, TDefinition>, IInterfaceQuery, IElementView, IView, IIdentifiable, IChartBinding, IPlotsPaneModel, IDisposableView, IPlotAreaView, IPlotView, IDataSourceLoaderHost, IDataModelSink where TContainer : IPlotAreaContainer where TDefinition : IPlotAreaDefinition
    {
        /// <summary>
        /// Starts empty and is replaced by a new list on every load. All other members iterate it,
        /// so before a load the pane lays out, renders and hit-tests no coordinate systems.
        /// </summary>
        private List<ICoordinateSystemView> coordinateSystemViews;

        public CoordinateSystemsPaneView(TContainer container, TDefinition paneDefinition) : base(container, paneDefinition)
        {
            coordinateSystemViews = new List<ICoordinateSystemView>();
        }

        /// <summary>
        /// Returns the live list, not a copy. Anything a caller adds or removes changes what this
        /// pane lays out and renders until the next load replaces the list.
        /// </summary>
        public List<ICoordinateSystemView> _coordinateSystemViews()
        {
            return coordinateSystemViews;
        }

        /// <summary>
        /// Data labels use the whole plot-area rectangle rather than a region of their own.
        /// </summary>
        public IRectangle _dataLabelsRectangle()
        {
            return _getPlotAreaView()._getRectangle();
        }

        /// <summary>
        /// Runs three full passes in a fixed order. Every system is reset before any plot lays out
        /// its data, and every plot lays out before any system's own _layoutData runs, so
        /// system-level layout sees the data of all its plots.
        /// </summary>
        public override void _layoutData()
        {
            foreach (ICoordinateSystemView view in _coordinateSystemViews())
            {
                view._resetData();
            }

            foreach (ICoordinateSystemView view in _coordinateSystemViews())
            {
                IPlotViewBase[] plotViews = view._getPlotViews();
                for (var i = 0; i < plotViews.Length; i += 1)
                {
                    plotViews[i]._layoutData();
                }
            }

            foreach (ICoordinateSystemView view in _coordinateSystemViews())
            {
                view._layoutData();
            }
        }

        /// <summary>
        /// A view matches when its definition has the same type and equal horizontal and vertical
        /// alignment. The first match in list order is returned, and null is returned when no view
        /// matches.
        /// </summary>
        public ICoordinateSystemView _coordinateSystemView(ICoordinateSystemDefinition coordinateSystemDefinition)
        {
            foreach (var view in _coordinateSystemViews())
            {
                if (view._getDefinition()._getType() != coordinateSystemDefinition._getType())
                {
                    continue;
                }

                Nullable<GrapeCity.DataVisualization.Options.HAlign> viewHAlign = default, hAlign = default;
                viewHAlign = view._getDefinition()._hAlign;
                hAlign = coordinateSystemDefinition._hAlign;
                // Lifted equality on nullable enums: two nulls compare equal, and null never
                // equals a set alignment.
                if (viewHAlign == hAlign)
                {
                    Nullable<GrapeCity.DataVisualization.Options.VAlign> viewVAlign, vAlign;
                    viewVAlign = view._getDefinition()._vAlign;
                    vAlign = coordinateSystemDefinition._vAlign;
                    if (viewVAlign == vAlign)
                    {
                        return view;
                    }
                }
            }

            return null;
        }

        protected override void ApplyLayout(IRenderSurface surface, IRectangle rectangle, IRenderState state)
        {
            // The base layout runs first. Then each coordinate system receives the same full
            // rectangle, so the systems overlay one another rather than splitting the area.
            base.ApplyLayout(surface, rectangle, state);
            foreach (ICoordinateSystemView view in _coordinateSystemViews())
            {
                view._layout(surface, rectangle, state);
            }
        }

        protected override void RenderAfter(IRenderSurface surface, IRenderState state)
        {
            // Each system renders twice: first with _renderLabel as it currently stands, then with
            // it set to true. The flag is reset to false after each system, so if the caller
            // passed true, only the first system's first pass sees it as true.
            foreach (var view in _coordinateSystemViews())
            {
                view._render(surface, state);
                state._renderLabel = true;
                view._render(surface, state);
                state._renderLabel = false;
            }
        }

        /// <summary>
        /// Produces one view per distinct combination of type, horizontal alignment and vertical
        /// alignment. For example, three definitions where two share all three give two views. If
        /// the builder returns null, nothing is added, and a later definition with the same key
        /// tries again.
        /// </summary>
        private List<ICoordinateSystemView> BuildCoordinateSystemViews(IPlotAreaDefinition areaDefinition)
        {
            var views = new List<ICoordinateSystemView>();
            foreach (ICoordinateSystemDefinition coordinateSystemDefinition in areaDefinition._coordinateSystemDefinitions)
            {
                ICoordinateSystemView found = null;
                foreach (ICoordinateSystemView view in views)
                {
                    if (view._getDefinition()._getType() != coordinateSystemDefinition._getType())
                    {
                        continue;
                    }

                    Nullable<GrapeCity.DataVisualization.Options.HAlign> viewHAlign = default, hAlign = default;
                    viewHAlign = view._getDefinition()._hAlign;
                    hAlign = coordinateSystemDefinition._hAlign;
                    if (viewHAlign == hAlign)
                    {
                        Nullable<GrapeCity.DataVisualization.Options.VAlign> viewVAlign, vAlign;
                        viewVAlign = view._getDefinition()._vAlign;
                        vAlign = coordinateSystemDefinition._vAlign;
                        if (viewVAlign == vAlign)
                        {
                            found = view;
                            break;
                        }
                    }
                }

                if (found == null)
                {
                    found = BuildCoordinateSystemView(coordinateSystemDefinition);
                    if (found != null)
                    {
                        views.Add(found);
                    }
                }
            }

            return views;
        }

        /// <summary>
        /// Flattens every plot definition in coordinate-system-definition order, including those
        /// whose coordinate-system definition was merged into an earlier view.
        /// </summary>
        private List<IPlotDefinition2> CollectPlotDefinitions()
        {
            var plotDefinitions = new List<IPlotDefinition2>();
            var areaDefinition = definition;
            foreach (var coordinateSystemDefinition in areaDefinition._coordinateSystemDefinitions)
            {
                foreach (IPlotDefinition2 plotDefinition in coordinateSystemDefinition._plotDefinitions)
                {
                    plotDefinitions.Add(plotDefinition);
                }
            }

            return plotDefinitions;
        }

        /// <summary>
        /// The plot is attached to the view found from its own coordinate-system definition's key.
        /// It is dropped without notice when no view matches or the builder returns null.
        /// </summary>
        private void AddPlotView(IPlotDefinition2 plotDefinition, IDataSource dataSource)
        {
            ICoordinateSystemDefinition coordinateSystemDefinition = plotDefinition.coordinateSystemDefinition;
            ICoordinateSystemView view = _coordinateSystemView(coordinateSystemDefinition);
            if (view != null)
            {
                IPlotViewBase plotView = BuildPlotView(plotDefinition, dataSource);
                if (plotView != null)
                {
                    view._addPlotView(plotView);
                }
            }
        }

        protected ICoordinateSystemView BuildCoordinateSystemView(ICoordinateSystemDefinition coordinateSystemDefinition)
        {
            return coordinateSystemDefinition._viewBuilder._buildCoordinateSystemView(this, coordinateSystemDefinition);
        }

        protected IPlotData BuildPlotData(IPlotDefinition2 plotDefinition, IDataSource dataSource)
        {
            return plotDefinition._plotDataBuilder._buildPlotData(plotDefinition, dataSource);
        }

        /// <summary>
        /// Returns a view only when both builders are present. Plot data is still built when only
        /// the data builder exists, and it is then discarded.
        /// </summary>
        protected IPlotViewBase BuildPlotView(IPlotDefinition2 plotDefinition, IDataSource dataSource)
        {
            IPlotViewBase plotView = null;
            if (plotDefinition._plotDataBuilder != null)
            {
                IPlotData plotData = BuildPlotData(plotDefinition, dataSource);
                if (plotDefinition._plotViewBuilder != null)
                {
                    plotView = plotDefinition._plotViewBuilder._buildPlotView(this, plotDefinition, plotData);
                }
            }

            return plotView;
        }

        public override PlotElementInfo _hitTest(IPoint point, int tolerance, IPredicate<PlotElementInfo> filter)
        {
            // Asks systems in the reverse of their render order, so the one drawn last, and
            // therefore on top, gets the first chance. If no system reports a hit, the base hit
            // test decides.
            foreach (ICoordinateSystemView view in ArrayExtensions.reverse(ArrayExtensions.concat(_coordinateSystemViews())))
            {
                PlotElementInfo hit = view._hitTest(point, tolerance, filter);
                if (hit != null)
                {
                    return hit;
                }
            }

            return base._hitTest(point, tolerance, filter);
        }

        /// <summary>
        /// Goes one level down directly. Each layout view's own _findAllPlotViews supplies any
        /// deeper nesting.
        /// </summary>
        private List<IPlotViewBase> FindNestedPlotViews(IPlotViewBase plotView)
        {
            var nestedPlotViews = new List<IPlotViewBase>();
            foreach (IChartPointView pointView in plotView._getPointViews())
            {
                IDataLabelContent layoutList = pointView._pointLayoutListView();
                if (layoutList != null)
                {
                    foreach (IPlotView layoutView in layoutList._getLayoutViews())
                    {
                        ArrayExtensions.Push(nestedPlotViews, ArrayExtensions.toArray(layoutView._findAllPlotViews()));
                    }
                }
            }

            return nestedPlotViews;
        }

        public override void dispose()
        {
            foreach (ICoordinateSystemView view in _coordinateSystemViews())
            {
                view.dispose();
            }
        }

        /// <summary>
        /// Returns true at the first plot that has a selected point, or at the first nested layout
        /// view that reports a selection. Each plot is checked before its nested views.
        /// </summary>
        public override bool _hasSelection()
        {
            foreach (ICoordinateSystemView view in _coordinateSystemViews())
            {
                var plotViews = view._getPlotViews();
                for (var i = 0; i < plotViews.Length; i += 1)
                {
                    var plotView = plotViews[i];
                    if (plotView._hasSelectedPointView())
                    {
                        return true;
                    }

                    foreach (IChartPointView pointView in plotView._getPointViews())
                    {
                        IDataLabelContent layoutList = pointView._pointLayoutListView();
                        if (layoutList != null)
                        {
                            foreach (IPlotView layoutView in layoutList._getLayoutViews())
                            {
                                if (layoutView._hasSelection())
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Pre-order walk: the visitor sees each top-level plot before the plots nested in its
        /// points' layout lists. Cancellation is checked here only before each top-level plot, and
        /// the nested traversals receive the same context. The return leaves every loop.
        /// </summary>
        public override void _traversePlotView<TContext>(IViewVisitor<IPlotViewBase, TContext> visitor, TContext context)
        {
            foreach (ICoordinateSystemView view in _coordinateSystemViews())
            {
                var plotViews = view._getPlotViews();
                for (var i = 0; i < plotViews.Length; i += 1)
                {
                    var plotView = plotViews[i];
                    // A null context never cancels, so the traversal then always visits every
                    // plot.
                    if ((object)context != null)
                    {
                        if (context._cancel)
                        {
                            return;
                        }
                    }

                    visitor(plotView, context);
                    foreach (IChartPointView pointView in plotView._getPointViews())
                    {
                        IDataLabelContent layoutList = pointView._pointLayoutListView();
                        if (layoutList != null)
                        {
                            foreach (IPlotView layoutView in layoutList._getLayoutViews())
                            {
                                layoutView._traversePlotView(visitor, context);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The pane is its own and only plots-pane model.
        /// </summary>
        public override List<IPlotsPaneModel> _plotsPaneViews()
        {
            return new List<IPlotsPaneModel> {this};
        }

        /// <summary>
        /// For each system, all top-level plot views come first, then the nested views of each
        /// plot. A system with plots A and B, where A holds nested N, yields A, B, N.
        /// </summary>
        public override List<IPlotViewBase> _findAllPlotViews()
        {
            var allPlotViews = new List<IPlotViewBase>();
            foreach (ICoordinateSystemView view in _coordinateSystemViews())
            {
                var plotViews = view._getPlotViews();
                for (var i = 0; i < plotViews.Length; i += 1)
                {
                    allPlotViews.Add(plotViews[i]);
                }

                for (var i = 0; i < plotViews.Length; i += 1)
                {
                    ArrayExtensions.Push(allPlotViews, ArrayExtensions.toArray(FindNestedPlotViews(plotViews[i])));
                }
            }

            return allPlotViews;
        }

        public override void _loadDataSource(IDataSource dataSource)
        {
            // Views are rebuilt before plots are attached, because AddPlotView looks them up in
            // the new list.
            coordinateSystemViews = BuildCoordinateSystemViews((IPlotAreaDefinition)definition);
            foreach (IPlotDefinition2 plotDefinition in CollectPlotDefinitions())
            {
                AddPlotView(plotDefinition, dataSource);
            }
        }

        public void _loadDataSources(IDataSourceCollection dataSources)
        {
            // Same as _loadDataSource, except that each plot picks its data source by its schema
            // name.
            coordinateSystemViews = BuildCoordinateSystemViews((IPlotAreaDefinition)definition);
            foreach (IPlotDefinition2 plotDefinition in CollectPlotDefinitions())
            {
                IDataSource dataSource = dataSources._dataSource(plotDefinition._dataSchema.Name);
                AddPlotView(plotDefinition, dataSource);
            }
        }

        public override GrapeCity.DataVisualization.Options.ElementType ElementType
        {
            get { return GrapeCity.DataVisualization.Options.ElementType.CoordinateSystemsView; }
        }

        public override IElementView parent
        {
            // The cast throws InvalidCastException if the owner does not implement IElementView.
            get { return (IElementView)(object)this.Owner; }
        }

        public List<IPlotModel> plots
        {
            // Builds a new list on every read through a traversal with a null context, so nothing
            // cancels it. Nested plots are included, and plots that convert to null are skipped.
            get
            {
                var collectedPlots = new List<IPlotModel>();
                this._traversePlotView(delegate(IPlotViewBase plotView, IEventState state)
                    {
                        IPlotModel plotModel = PlotViewConverter._toPlotModel(plotView);
                        if (plotModel != null)
                        {
                            collectedPlots.Add(plotModel);
                        }
                    },
                    null);
                return collectedPlots;
            }
        }

        /// <summary>
        /// "IElementView" is answered by the pane itself. Any other name goes to the first
        /// coordinate system that returns a non-null result, and then to the base.
        /// </summary>
        public override IInterfaceQuery queryInterface(string name)
        {
            if (name == "IElementView")
            {
                return this;
            }

            foreach (var view in _coordinateSystemViews())
            {
                var result = view.queryInterface(name);
                if (result != null)
                {
                    return result;
                }
            }

            return base.queryInterface(name);
        }
    }
}
