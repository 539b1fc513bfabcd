/*
 * Base for views of a plot inside a plot area container, pairing an owner view of type T0 with a
 * plot definition of type T1. Subclasses supply layout of data, data loading, selection, traversal
 * and view lookup, while this class keeps the laid-out rectangle and a lazily built id. Layout
 * goes from _layout to the overridable ApplyLayout, which by default records the bounds. An
 * override that skips SetRectangle leaves _rectangle reporting the previous value.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class PlotElementView<T0, T1> : ChartElement3<T0>, IPlotView where T0 : IPlotAreaContainer where T1 : IPlotDefinition
    {
        
        private String id;

        private IRectangle rectangle;

        /// <summary>
        /// Also exposed untyped through _getDefinition.
        /// </summary>
        protected readonly T1 definition;

        public abstract void dispose();

        public abstract void _layoutData();

        public abstract Boolean _hasSelection();

        public abstract void _traversePlotView<TContext>(IViewVisitor<IPlotViewBase, TContext> visitor, TContext context) where TContext : IEventState;

        public abstract List<IPlotsPaneModel> _plotsPaneViews();

        public abstract List<IPlotViewBase> _findAllPlotViews();

        public abstract void _loadDataSource(IDataSource dataSource);

        public abstract ElementType ElementType
        {
            get;
        }

        public abstract IElementView parent
        {
            get;
        }

        public PlotElementView(T0 owner, T1 definition) : base(owner)
        {
            // Until the first layout, _rectangle returns Rectangle.ReadOnlyRect.
            rectangle = Rectangle.ReadOnlyRect;
            this.definition = definition;
        }

        protected String LayoutIndexSuffix()
        {
            String index;
            T0 owner = Owner;
            // The suffix comes from this view's position among the owner's layout views, so it
            // depends on that list's order at the moment of the call.
            index = ObjectExtensions.toString(ArrayExtensions.indexOf<IPlotView>(owner._getLayoutViews(), this));
            return PolygonHelper.SerializeValue("." + index);
        }

        public IRectangle _rectangle()
        {
            return rectangle;
        }

        protected void SetRectangle(IRectangle value)
        {
            rectangle = value;
        }

        public void _layout(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            ApplyLayout(surface, bounds, state);
        }

        protected virtual void ApplyLayout(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            SetRectangle(bounds);
        }

        public IPlotDefinition _getDefinition()
        {
            return definition;
        }

        public IPlotView2 _getPlotAreaView()
        {
            T0 owner = Owner;
            return owner._getPlotAreaView();
        }

        public String GetId()
        {
            // The id combines the owner's id with the layout index suffix and is cached on first
            // call, so a later change in the view's position does not change it.
            if (id == null)
            {
                id = Owner.GetId() + LayoutIndexSuffix();
            }
            return id;
        }

        public override IInterfaceQuery queryInterface(String name)
        {
            if (name == "")
            {
                return this;
            }
            if (name == "")
            {
                return this;
            }
            if (name == "")
            {
                return this;
            }
            if (name != "")
            {
                return null;
            }
            return this;
        }
    }
}
