/*
 * Describes how a chart goes from its specification to views. A builder turns a chart spec, the
 * data source collection, plugins and an image-info builder into an IDvDefinition, and that
 * definition's _createView yields the IChartView. The chart view loads a whole collection with
 * _loadDataSources and lays out its data with _layoutData. It can be queried and selected by
 * selector string, and it visits its plot areas and plots through visitor delegates. Plot
 * definitions in turn create IPlotView objects inside a container; each plot view takes a single
 * data source and lays itself out in a rectangle.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    interface IDvDefinitionBuilder : IInterfaceQuery
    {
        IDvDefinition _buildDvDefinition(IChartSpec spec, IDataSourceCollection dataSources, PluginCollection pluginCollection, IImageInfoBuilder imageInfoBuilder);
    }
    interface IDvDefinition : IChartPluginHost, IPaletteColorProviderHost, IValueColorProviderHost, ISymbolDefinitionProviderHost
    {
        /// <summary>
        /// The chart config, plot options and waitable resource pool are read-only here.
        /// _findDataSchema looks a schema up by string name, as IPlotDefinition._findDataSchema
        /// does.
        /// </summary>
        IChartConfig _dvConfigOption { get; }
        List<PlotOption2> _plotOptions { get; }
        IWaitable _asyncResourcePool { get; }
        IChartView _createView();
        ISchema _findDataSchema(string name);
    }
    interface IPlotAreaDefinition : IPlotDefinition, IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost, IValueColorProviderHost, ISymbolDefinitionProviderHost
    {
        List<IAxis2> _axisOptions { get; }
        List<ICoordinateSystemDefinition> _coordinateSystemDefinitions { get; }
    }

    /// <summary>
    /// IChartLayout and ITitle expose a chart model: the config, header and footer titles, and plot
    /// area models, each of them an IElementView.
    /// </summary>
    interface IChartLayout : IElementView, IChartBinding, IInterfaceQuery
    {
        IChartConfig option { get; }
        ITitle header { get; }
        ITitle footer { get; }
        List<IPlotAreaModel> plotAreas { get; }
    }
    interface ITitle : IElementView, IChartBinding, IInterfaceQuery
    {
        string title { get; }
    }

    interface IChartView : IRectangleView, IView, IInterfaceQuery, ILayoutable, IRectangularBounds, IStyleHolder, IDisposableView, IElementView, IChartBinding
    {
        IDvDefinition _getDefinition();
        /// <summary>
        /// Both traverse methods take a visitor and a context of a type the caller picks,
        /// constrained to IEventState, and that same context object is handed to the visitor.
        /// </summary>
        void _traversePlotAreaView<TContext>(IViewVisitor<IPlotView2, TContext> visitor, TContext context)
            where TContext : IEventState;
        void _traversePlotView<TContext>(IViewVisitor<IPlotViewBase, TContext> visitor, TContext context)
            where TContext : IEventState;
        void _loadDataSources(IDataSourceCollection dataSources);
        /// <summary>
        /// _query returns point views for a selector string, and _select takes chart items together
        /// with a selector.
        /// </summary>
        List<IChartPointView> _query(string selector);
        void _select(List<IChartItem> items, string selector);
        void _layoutData();
        TrackerRenderer _widgetLayer();
    }
    internal delegate IChartView IChartViewSelector<TSource>(TSource source);
    interface IPlotView : IView, IInterfaceQuery, IIdentifiable, IDisposableView, IElementView, IChartBinding
    {
        IPlotDefinition _getDefinition();
        IPlotView2 _getPlotAreaView();
        bool _hasSelection();
        void _traversePlotView<TContext>(IViewVisitor<IPlotViewBase, TContext> visitor, TContext context)
            where TContext : IEventState;
        List<IPlotsPaneModel> _plotsPaneViews();
        void _loadDataSource(IDataSource dataSource);
        List<IPlotViewBase> _findAllPlotViews();
        void _layout(IRenderSurface surface, IRectangle rectangle, IRenderState state);
        void _layoutData();
    }
    /// <summary>
    /// ChartLayoutFactory returns a HeaderView from a chart view and a header, and ChartViewFactory
    /// returns a FooterView from a chart view and a footer. PlotViewFactory4 is generic over its
    /// option type.
    /// </summary>
    internal delegate HeaderView ChartLayoutFactory(IChartView chartView, IHeader header);
    internal delegate FooterView ChartViewFactory(IChartView chartView, IFooter footer);
    internal delegate IPlotView PlotViewFactory4<TOption>(IPlotAreaContainer container, TOption option);
    interface IPlotDefinition : IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost, IValueColorProviderHost, ISymbolDefinitionProviderHost
    {
        List<PlotOption2> _plotOptions { get; }
        /// <summary>
        /// _traversePlotDefinition hands IPlotDefinition2 values to a LayoutCallback, and
        /// _createView builds the plot view inside the given container.
        /// </summary>
        void _traversePlotDefinition(LayoutCallback<IPlotDefinition2> callback);
        IPlotView _createView(IPlotAreaContainer container);
        ISchema _findDataSchema(string name);
    }
    interface IPlotOptionsHolder
    {
        PlotOption2 _plotOption { get; }
        List<IAxis2> _axisOptions { get; }
    }
    interface IPlotAreaView : IPlotView, IView, IInterfaceQuery, IIdentifiable, IDisposableView, IElementView, IChartBinding
    {
        /// <summary>
        /// A plot area view adds its own rectangle, a separate data labels rectangle and its
        /// coordinate-system views, and can look up one of those views by its coordinate-system
        /// definition.
        /// </summary>
        IRectangle _rectangle();
        List<ICoordinateSystemView> _coordinateSystemViews();
        IRectangle _dataLabelsRectangle();
        ICoordinateSystemView _coordinateSystemView(ICoordinateSystemDefinition definition);
    }
    interface IPlotDefinitionBuilder : IInterfaceQuery
    {
        /// <summary>
        /// The builder receives the chart model, the type options, and plot and axis option lists
        /// of the same list types that IPlotOptionsHolder and IPlotAreaDefinition hold.
        /// </summary>
        IPlotDefinition _buildLayoutDefinition(IChartModel model, ITypeOptions typeOptions, List<PlotOption2> plotOptions, List<IAxis2> axisOptions);
    }
}
