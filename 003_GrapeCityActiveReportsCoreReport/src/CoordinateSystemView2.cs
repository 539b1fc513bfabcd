/*
 * Base view for a coordinate system: it pairs the owning plot view with a coordinate-system
 * definition and with a plot list view that the subclass creates during construction. Layout runs
 * from _layout through LayoutCore to LayoutPlotView, which passes the whole rectangle to the plot
 * list view. Rendering, plot access and hit testing all go to that list view first. The id is
 * built from the owner's id plus the definition's type and is cached after the first call.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class CoordinateSystemView2<T0, T1, T2> :
        ChartElement3<IPlotView>,
        ICoordinateSystemView, IView, IInterfaceQuery, IIdentifiable, IDisposableView, IChartBinding where T0 : IPlotView where T1 : ICoordinateSystemDefinition where T2 : IPlotListView
    {
        private IRectangle bounds;

        public IRectangle _rectangle()
        {
            return bounds;
        }

        protected void SetBounds(IRectangle rectangle)
        {
            bounds = rectangle;
        }

        public CoordinateSystemView2(T0 layoutView, T1 definition) : base(layoutView)
        {
            // Bounds stay a read-only rectangle until a subclass calls SetBounds; both view sizes
            // start at the full extent of 1.
            bounds = Rectangle.ReadOnlyRect;
            horizontalViewSize = 1;
            verticalViewSize = 1;
            this.definition = definition;
            // CreatePlotListView is a virtual call made from the constructor, so an override runs
            // before the derived constructor body and must not rely on derived fields; definition
            // is already assigned and can be used.
            plotListView = CreatePlotListView();
        }

        private string cachedId;

        public virtual void _resetData()
        {
        }

        public virtual void _layoutData()
        {
        }

        protected override string GetGroupName()
        {
            return "";
        }

        public void _layout(IRenderSurface surface, IRectangle rectangle, IRenderState state)
        {
            LayoutCore(surface, rectangle, state);
        }

        protected virtual void LayoutCore(IRenderSurface surface, IRectangle rectangle, IRenderState state)
        {
            LayoutPlotView(surface, rectangle, state);
        }

        protected override void RenderAfter(IRenderSurface surface, IRenderState state)
        {
            // The plot list draws itself in the RenderAfter hook instead of in the element's own
            // rendering.
            T2 listView = plotListView;
            listView._render(surface, state);
        }

        public string GetId()
        {
            // The id is computed once, so later changes to the owner's id or the definition type
            // are not reflected.
            if (cachedId == null)
            {
                cachedId = _getLayoutView().GetId() + GetTypeKey();
            }

            return cachedId;
        }

        protected string GetTypeKey()
        {
            var type = definition._getType();
            // The type is prefixed with an underscore, so an owner id "plot1" and type "x" give
            // "plot1" followed by the serialized "_x".
            return PolygonHelper.SerializeValue("_" + type);
        }

        public ICoordinateSystemDefinition _getDefinition()
        {
            return definition;
        }

        public IPlotView _getLayoutView()
        {
            return Owner;
        }

        public IPlotListView _getPlotListView()
        {
            return plotListView;
        }

        public IPlotViewBase[] _getPlotViews()
        {
            return plotListView._getPlotViews();
        }

        public void _addPlotView(IPlotViewBase plotView)
        {
            plotListView._addPlotView(plotView);
        }

        protected readonly T1 definition;
        protected readonly T2 plotListView;

        protected abstract T2 CreatePlotListView();

        protected virtual void LayoutPlotView(IRenderSurface renderer, IRectangle rectangle, IRenderState layout)
        {
            plotListView._layout(renderer, rectangle, layout);
        }

        private double horizontalViewSize;
        private double verticalViewSize;

        public double _horizontalViewSize
        {
            get
            {
                return horizontalViewSize;
            }

            set
            {
                // Values outside (0, 1] are silently ignored and the previous size is kept: 0 or
                // 1.5 leave it unchanged, while 0.5 is stored.
                if (0 < value && value <= 1)
                {
                    horizontalViewSize = value;
                }
            }
        }

        public double _verticalViewSize
        {
            get
            {
                return verticalViewSize;
            }

            set
            {
                if (0 < value && value <= 1)
                {
                    verticalViewSize = value;
                }
            }
        }

        public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> predicate)
        {
            // The view answers only for its own z level; for any other level it returns null
            // without checking the plots.
            if (_zLevel != zLevel)
            {
                return null;
            }

            // Plots inside the coordinate system take priority, and the base hit test runs only
            // when no plot matches.
            var n = plotListView._hitTest(point, zLevel, predicate);
            if (n != null)
            {
                return n;
            }

            return base._hitTest(point, zLevel, predicate);
        }

        public virtual void dispose()
        {
        }
    }
}
