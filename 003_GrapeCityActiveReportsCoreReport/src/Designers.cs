/*
 * Declares contracts tying the chart model to plugins, colors, symbols and the host control.
 * IChartModel combines plugin access, the axis and plot providers and the palette, value-color,
 * symbol and legend-option hosts into one interface; it also lists plot and axis options and walks
 * layout definitions through a LayoutCallback. A coordinate-system definition carries its plots,
 * axes, alignment and the view builder that turns it into a view. On the control side, a host
 * exposes the chart control, a proxy for the host element, an event bridge and a zoom-button
 * factory.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Writes JSON as a stream of calls: a name followed by a value or by a nested object or array,
    /// and each start call is balanced by its matching end call to keep the output well formed.
    /// </summary>
    internal interface IJsonWriter : IDisposableView
    {
        void _writeName(string name);

        void _writeValue(object value);

        void _writeStartObject();

        void _writeEndObject();

        void _writeStartArray();

        void _writeEndArray();
    }

    internal interface IChartPluginHost
    {
        PluginCollection _pluginCollection { get; }

        IImageProvider _imageProvider { get; }
    }

    internal interface IImageProvider
    {
        IImageInfo getImageInfo(string source);
    }

    internal interface ICoordinateSystemDefinition : IAxisProvider, IPlotProvider
    {
        string ChartType { get; }

        System.Nullable<GrapeCity.DataVisualization.Options.HAlign> _hAlign { get; }

        System.Nullable<GrapeCity.DataVisualization.Options.VAlign> _vAlign { get; }

        PluginCollection _pluginCollection { get; }

        System.Collections.Generic.List<IPlotDefinition2> _plotDefinitions { get; }

        System.Collections.Generic.List<IAxisDefinition> _axisDefinitions { get; }

        ICoordinateSystemViewBuilder _viewBuilder { get; }

        string _getType();

        ISchema _findDataSchema(string name);
    }
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IColorIterator
    {
        bool _equalsWith(IColorIterator other);

        IColor Next(bool advance);
    }

    internal interface IPaletteColorProvider
    {
        System.Collections.Generic.List<IColorOption> _colorOptions { get; }

        IColor _defaultColor();

        /// <summary>
        /// Colors come from a list of color options, a default color, or an index, and the index is
        /// passed as a double.
        /// </summary>
        IColor _colorWithIndex(double index);
    }

    internal interface IValueColorProvider
    {
        System.Collections.Generic.List<PaletteColor> _colorWithValueOptions { get; }

        /// <summary>
        /// Value-based coloring maps an AggregateValue to a color, with its settings kept as
        /// PaletteColor options.
        /// </summary>
        IColor _colorWithValue(AggregateValue value);
    }
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ILegendOptionPickPolicyProvider
    {
        ILegendOptionPicker _getLegendOptionPickPolicy();
    }

    internal interface IPaletteColorProviderHost
    {
        IPaletteColorProvider _getPaletteColorProvider();
    }

    internal interface IPlotDefinitionHost
    {
        IPlotDefinition2 _getPlotDefinition();
    }

    internal interface ISymbolDefinitionProviderHost
    {
        ISymbolDefinitionProvider _getSymbolDefinitionProvider();
    }

    internal interface IValueColorProviderHost
    {
        IValueColorProvider _getValueColorProvider();
    }

    internal interface IChartModel : IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost, IValueColorProviderHost, ISymbolDefinitionProviderHost
    {
        System.Collections.Generic.List<PlotOption2> _plotOptions { get; }

        System.Collections.Generic.List<IAxis2> _axisOptions { get; }

        /// <summary>
        /// LayoutCallback returns void, so anything gathered during the walk has to be collected by
        /// the callback itself.
        /// </summary>
        void _traverseLayoutDefinition(LayoutCallback<IPlotDefinition> callback);

        ISchema _findDataSchema(string name);
    }

    internal delegate void LayoutCallback<T>(T definition);
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IPlotAreaContainer : IRectangleView, IView, IInterfaceQuery, ILayoutable, IIdentifiable, IDisposableView
    {
        IPlotView2 _getPlotAreaView();

        System.Collections.Generic.List<IPlotView> _getLayoutViews();
    }

    internal interface IElementEventBridge
    {
        /// <summary>
        /// Returns a string-keyed dictionary of EventSubscription objects of exactly the type
        /// _unsubscribeEvents accepts, so a caller can keep the result and hand it back later.
        /// </summary>
        System.Collections.Generic.Dictionary<string, EventSubscription> _subscribeEvents(System.Collections.Generic.List<string> eventNames, MotionEventHandler handler);

        void _unsubscribeEvents(System.Collections.Generic.Dictionary<string, EventSubscription> subscriptions);
    }

    internal interface IHostElementProxy
    {
        void _setCursor(string cursor);

        IRectangle _getBoundingClientRect();
    }

    internal interface IChartControl
    {
        /// <summary>
        /// Data refresh, refresh and invalidation are three separate request methods, none of which
        /// returns a value.
        /// </summary>
        void _requestRefreshData();

        void _requestRefresh();

        void _requestInvalidate();

        IGraphicsRenderer2 _graphicsRender();

        /// <summary>
        /// Looks up the PlotElementInfo at a point, with an IPredicate filter limiting which
        /// elements qualify.
        /// </summary>
        PlotElementInfo hitTest(IPoint point, IPredicate<PlotElementInfo> filter);

        IChartLayout model { get; }

        bool _animationOnResize { get; }
    }

    internal interface IChartControlHost : IElementView, IChartBinding, IInterfaceQuery
    {
        IChartControl _control { get; }

        IHostElementProxy _hostElementProxy { get; }

        IElementEventBridge _elementEventHandlerProxy { get; }

        IZoomButtonFactory _domElementManager { get; }
    }
}
