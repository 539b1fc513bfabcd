/*
 * Shared base for parallel-plot series views. It creates one point view per data point, or one per
 * plot category when nulls are shown as zeros. It lays the point views out inside the series
 * rectangle and builds a stable identity string for the series. It layers styles in a fixed order:
 * defaults, custom, series-level, then selection and hover. A style handler pushes each later
 * change to the series style down to every point view's style.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class ParallelSeriesBase<T0, T1, T2> : SeriesViewBase<T0, T1, T2>, IParallelSeriesView, ISeriesPointView, IView, IInterfaceQuery, IHoverable, ISelectable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding, ISeriesPointModel, ISeriesModel where T0 : IParallelPlotView where T1 : IParallelPointView where T2 : IParallelSeriesDataModel
    {
        /// <summary>
        /// Subclasses decide the point view type. They may return null, and FillPointViews then
        /// skips that category or point.
        /// </summary>
        protected abstract T1 CreatePointView(ICategoryValue categoryValue, IParallelPointDataModel pointModel);
        public ParallelSeriesBase(T0 plotView, T2 seriesModel) : base(plotView, seriesModel)
        {
        }
        /// <summary>
        /// The identity is the series' index among the plot's series views, then the detail key if
        /// there is one, then the value encoding identifier, then the aggregate text when the
        /// encoding is aggregated and has an aggregate. For example, series index 1 with no detail
        /// and identifier "Sales" builds "1Sales" before the aggregate text. The result goes
        /// through PolygonHelper.SerializeValue, with null turned into an empty string first.
        /// </summary>
        protected override string ComputeIdentityContent()
        {
            string identity = default;
            IPointKeyProvider detailValue = default;
            IValueEncoding valueDefinition = default;
            T2 seriesModel = default;
            T0 plotView = Owner;
            identity = ObjectExtensions.toString((object)ArrayExtensions.indexOf<IParallelSeriesView>(plotView._getParallelSeriesViews(), (IParallelSeriesView)this));
            seriesModel = model;
            detailValue = seriesModel._getDetailValue();
            if (detailValue != null)
            {
                identity = (AggregateValue)identity + detailValue._key();
            }
            seriesModel = model;
            valueDefinition = seriesModel._getValueDefinition();
            identity = identity + valueDefinition._getIdentifier();
            if (valueDefinition is IAggregatedValueEncoding)
            {
                System.Nullable<Aggregate> aggregate = ((IAggregatedValueEncoding)valueDefinition)._getAggregate();
                if (aggregate.HasValue)
                {
                    identity = identity + ValueConverter.AggregateToString(aggregate.Value);
                }
            }
            return PolygonHelper.SerializeValue(identity ?? "");
        }
        /// <summary>
        /// The handler keeps a reference to this series and to the new ChartSeriesStyle built from
        /// the model's style. It is subscribed to the style's propertyChanged, so later edits to
        /// the returned style reach the point views.
        /// </summary>
        protected override ChartSeriesStyle CreateSeriesStyleBinding()
        {
            ParallelSeriesBase<T0, T1, T2>.SeriesStyleHandler handler = new ParallelSeriesBase<T0, T1, T2>.SeriesStyleHandler();
            handler.owner = this;
            T2 seriesModel = model;
            handler.style = new ChartSeriesStyle(seriesModel._getSeriesStyle());
            handler.style.propertyChanged = handler.OnStylePropertyChanged;
            return handler.style;
        }
        /// <summary>
        /// The series rectangle is set before the point views lay out, so each point view runs
        /// after the series bounds are updated.
        /// </summary>
        protected override void LayoutPointViews(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            SetRectangle(bounds.clone());
            LayoutViews(surface, state);
        }
        protected void LayoutViews(IRenderSurface surface, IRenderState state)
        {
            using (List<T1>.Enumerator pointViews = GetPointViews().GetEnumerator())
            {
                while (pointViews.MoveNext())
                {
                    pointViews.Current._layout(surface, state);
                }
            }
        }
        protected virtual ShowNulls GetShowNulls()
        {
            T0 plotView = Owner;
            return plotView._getDefinition()._plotConfigOption.showNulls;
        }
        protected virtual ShowNulls GetShowNaNs()
        {
            T0 plotView = Owner;
            return plotView._getDefinition()._plotConfigOption.showNaNs;
        }
        /// <summary>
        /// With ShowNulls.Zeros, the loop walks the plot-wide category list rather than the series'
        /// own points. Each category gets a point view, and a category with no point in this series
        /// passes a null point model to CreatePointView. Any other ShowNulls value creates views
        /// only for the points that exist. For example, with categories A, B and C and points only
        /// for A and C, Zeros gives three calls (B with null), while the default gives two.
        /// </summary>
        protected override void FillPointViews(List<T1> pointViews, T2 seriesModel)
        {
            T0 plotView = default;
            ICategoryValue[] categoryValues = default;
            int index = 0;
            List<IParallelPointDataModel> points = seriesModel._getParallelPoints();
            plotView = Owner;
            switch (GetShowNulls())
            {
                case ShowNulls.Zeros:
                    categoryValues = plotView._getParallelPlotDataModel()._getCategoryValues();
                    while (index < categoryValues.Length)
                    {
                        ICategoryValue categoryValue;
                        IParallelPointDataModel matchingPoint;
                        T1 pointView;
                        categoryValue = categoryValues[index];
                        matchingPoint = null;
                        // Categories match by reference, and the first point with that category is
                        // used. The search rescans all points for each category.
                        foreach (IParallelPointDataModel point in points)
                        {
                            if ((object)point._getCategoryValue() == (object)categoryValue)
                            {
                                matchingPoint = point;
                                break;
                            }
                        }
                        pointView = CreatePointView(categoryValue, matchingPoint);
                        if (pointView != null)
                        {
                            ArrayExtensions.Push<T1>(pointViews, new T1[] { pointView });
                        }
                        index = index + 1;
                    }
                    break;
                default:
                    foreach (IParallelPointDataModel point in points)
                    {
                        T1 pointView = CreatePointView(point._getCategoryValue(), point);
                        if (pointView != null)
                        {
                            ArrayExtensions.Push<T1>(pointViews, new T1[] { pointView });
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Each later call is applied on top of the earlier ones: defaults, custom, series, then
        /// selection and hover. Reordering these calls changes which layer's settings take
        /// precedence.
        /// </summary>
        protected void ApplyStyles(IStyle2 style, IRenderState state)
        {
            ApplyDefaultStyles(style);
            ApplyCustomStyles(style);
            ApplySeriesStyles(style);
            ApplySelectionStyles(style, state);
        }
        protected virtual void ApplyDefaultStyles(IStyle2 style)
        {
        }
        protected virtual void ApplyCustomStyles(IStyle2 style)
        {
        }
        /// <summary>
        /// There are four layers, from the chart-wide configuration style through the series style
        /// and the plot configuration style to this view's internal style.
        /// </summary>
        protected void ApplySeriesStyles(IStyle2 style)
        {
            ChartOptionConverter._applyStyleOption(style, GetDefinition()._getDvConfigOption().style);
            T2 seriesModel = model;
            ChartOptionConverter._applyDataPointStyleOption(style, seriesModel._getSeriesStyle());
            ChartOptionConverter._applyDataPointStyleOption(style, GetDefinition()._plotConfigOption.style);
            ChartOptionConverter._applyDataPointStyleOption(style, _internalStyle());
        }
        /// <summary>
        /// Selection styles apply only when something in the plot area is selected. A selected
        /// series gets the chart-level, plot-level and then the API-supplied selected style, and an
        /// unselected one gets the two unselected styles. Hover is checked separately, so the hover
        /// style is added last, even with no selection.
        /// </summary>
        protected void ApplySelectionStyles(IStyle2 style, IRenderState state)
        {
            if (state.hasSelectionInPlotArea)
            {
                if (_isSelected())
                {
                    ChartOptionConverter._applyDataPointStyleOption(style, _getParallelPlotView()._getDefinition()._getDvConfigOption().selectedStyle);
                    ChartOptionConverter._applyDataPointStyleOption(style, _getParallelPlotView()._getDefinition()._plotConfigOption.selectedStyle);
                    if (state.apiSelectedStyle != null)
                    {
                        ChartOptionConverter._applyDataPointStyleOption(style, state.apiSelectedStyle);
                    }
                }
                else
                {
                    ChartOptionConverter._applyDataPointStyleOption(style, _getParallelPlotView()._getDefinition()._getDvConfigOption().unselectedStyle);
                    ChartOptionConverter._applyDataPointStyleOption(style, _getParallelPlotView()._getDefinition()._plotConfigOption.unselectedStyle);
                }
            }
            if (_isHover())
            {
                ChartOptionConverter._applyDataPointStyleOption(style, _getParallelPlotView()._getDefinition()._plotConfigOption.hoverStyle);
            }
        }
        public override SeriesStyle _getSeriesStyle()
        {
            T2 seriesModel = model;
            return seriesModel._getSeriesStyle();
        }
        public override IPointKeyProvider _getDetailValue()
        {
            T2 seriesModel = model;
            return seriesModel._getDetailValue();
        }
        public IParallelSeriesDataModel _getParallelSeriesDataModel()
        {
            return (IParallelSeriesDataModel)model;
        }
        public override IPlotViewBase _getPlotView()
        {
            return (IPlotViewBase)Owner;
        }
        public IParallelPlotView _getParallelPlotView()
        {
            return (IParallelPlotView)Owner;
        }
        public IParallelPointView[] _getParallelPointViews()
        {
            // The point views are copied into a new array typed as IParallelPointView.
            return ArrayExtensions.toArray<IParallelPointView>(ArrayExtensions.asArray<IParallelPointView>(GetPointViews()));
        }
        public bool _hasSelectedPointView()
        {
            using (List<T1>.Enumerator pointViews = GetPointViews().GetEnumerator())
            {
                while (pointViews.MoveNext())
                {
                    T1 pointView = pointViews.Current;
                    if (pointView._isSelected())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the key of the model's detail value, or null when the series has no detail
        /// value.
        /// </summary>
        public AggregateValue detail
        {
            get
            {
                IPointKeyProvider detailValue;
                T2 seriesModel;
                seriesModel = model;
                detailValue = seriesModel._getDetailValue();
                if (detailValue != null)
                {
                    return detailValue._key();
                }
                return null;
            }
        }
        public override IInterfaceQuery queryInterface(string name)
        {
            // This name returns the series itself, and any other name goes to the base class.
            if (name == "mX5kWSDMjuJ3pke9mKlaGa2gIZr1")
            {
                return this;
            }
            return base.queryInterface(name);
        }
        /// <summary>
        /// Copies one named property from the series style onto each point view's style when that
        /// property changes on the series style.
        /// </summary>
        private sealed class SeriesStyleHandler
        {
            public ParallelSeriesBase<T0, T1, T2> owner;
            public ChartSeriesStyle style;
            public SeriesStyleHandler()
            {
            }
            /// <summary>
            /// A null property name is ignored, and point views with no style are skipped. The
            /// value is read from the series style at the moment of the change, not from the
            /// sender.
            /// </summary>
            internal void OnStylePropertyChanged(PropertyChangeNotifier sender, string propertyName)
            {
                if (propertyName != null)
                {
                    using (List<T1>.Enumerator pointViews = owner.GetPointViews().GetEnumerator())
                    {
                        while (pointViews.MoveNext())
                        {
                            T1 pointView = pointViews.Current;
                            IMarkerStyle pointStyle = pointView.style;
                            if (pointStyle != null)
                            {
                                EnumHelpers.setPropertyValue(pointStyle, propertyName, EnumHelpers.getPropertyValue(style, propertyName));
                            }
                        }
                    }
                }
            }
        }
    }
}
