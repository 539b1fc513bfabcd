/*
 * Declares the legend item layer: the data behind each legend entry, its view, label and symbol,
 * and the builders and sorters around them. ILegendItemData ties an item to its legend, symbol,
 * option, title and filtered flag and supplies a label view builder; ILegendItem adds a data point
 * key and its related chart point views. An ILegendItemView exposes the sizes, rectangles, layout
 * and styles of one item, and a symbol can be bound to an item view, measured for a size and
 * rendered into a rectangle. Item sorters are built from a legend, and sort values are built from
 * item data and a sort definition.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ILegendViewBuilder : IInterfaceQuery
    {
        ILegendView _buildLegendView(IPlotView2 plotAreaView, ILegend legend);
    }
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ILegendDataPointsMapHost : IItemizedLegend, ILegend, IInterfaceQuery
    {
        /// <summary>
        /// Keyed by AggregateValue with a list of IChartPointView per key, so one legend key can
        /// stand for several point views.
        /// </summary>
        IValueStore<AggregateValue, System.Collections.Generic.List<IChartPointView>> _dataPointKeysMap { get; }
    }

    internal interface ILegendItem : ILegendItemData, ILegendShapeHost, ILegendColorHost, IInterfaceQuery
    {
        AggregateValue _dataPointKey();

        System.Collections.Generic.List<IChartPointView> _getRelatedPointViews();
    }

    internal interface ILegendKeyValue : ILegendItem, ILegendItemData, ILegendShapeHost, ILegendColorHost, IInterfaceQuery
    {
        AggregateValue Key { get; }

        AggregateValue value { get; }
    }

    internal interface ILegendColorHost
    {
        IColor _color();

        /// <summary>
        /// _color reads the item color and _updateColor takes a new one; ILegendShapeHost builds on
        /// this with a shape name and an optional size.
        /// </summary>
        void _updateColor(IColor color);
    }

    internal interface ILegendItemizedContainer : ILegendContainerView,
        IScrollableView, IRectangleView, IView, IInterfaceQuery, ILayoutable, IMeasurable
    {
        System.Collections.Generic.List<ILegendItemView> _legendItemViews();

        ISize calcInnerContentSize();

        ItemizedLegendView _itemizedLegendView();

        /// <summary>
        /// This Init takes a size, unlike ILegend.Init, which takes a plot area view.
        /// </summary>
        void Init(ISize size);
    }

    internal interface ILegendItemData : ILegendShapeHost, ILegendColorHost, IInterfaceQuery
    {
        ILegend _legend { get; }

        System.Collections.Generic.List<IPlotDefinition2> _relatedPlotDefinition(IPlotView2 plotAreaView);

        ILegendSymbol _getSymbol();

        void _setSymbol(ILegendSymbol symbol);

        string _title();

        LegendItem _getOption();

        void _setOption(LegendItem option);

        void _applyOption(LegendItem option);

        ILegendItemLabelViewBuilder _getLegendItemLabelViewBuilder();

        /// <summary>
        /// Filtering is a settable flag here; item views pair it with separate filtered-out styles
        /// for the label and the symbol.
        /// </summary>
        bool _filtered { get; set; }

    }

    internal interface ILegendItemLabelView : IRectangleView, IView, IInterfaceQuery, IHoverable, IMeasurable, ILayoutable, ILabelText, IElementView, IChartBinding, IShapeContainer
    {
        GrapeCity.DataVisualization.Options.TextOverflow _textOverflow();
    }

    internal interface ILegendItemLabelViewBuilder
    {
        ILegendItemLabelView _buildLegendItemLabelView(ILegendItemView itemView);
    }

    internal interface ILegendItemView : IView, IInterfaceQuery, IHoverable, ISelectable, IMeasurable, ILegendItemModel, IElementView, IChartBinding, IShapeContainer
    {
        ISize itemSize { get; set; }

        ISize symbolSize { get; set; }

        ILegendItemData Data { get; }

        ILegendView _getLegendView();

        IRectangle _rectangle();

        IRectangle _symbolRectangle();

        GrapeCity.DataVisualization.Options.TextOverflow _textOverflow();

        void _layout(IRenderSurface render, IRectangle rectangle, IRenderState state);

        void _initWithOption(LegendItem option);

        IEdgeBox _itemMargin();

        TextStyle _textStyle();

        /// <summary>
        /// The filtered-out label style is set from a TextStyle option but read back as an IStyle2,
        /// while the symbol's filtered-out style is a plain property.
        /// </summary>
        void _setFilteredOutLabelStyleByOption(TextStyle style);

        IStyle2 _getFilteredOutLabelStyle();

        IStyle2 _filteredOutSymbolStyle { get; set; }
    }

    internal interface ILegendShapeHost : ILegendColorHost
    {
        string _shape { get; set; }

        /// <summary>
        /// Size is nullable, so an item may have no explicit symbol size.
        /// </summary>
        double? Size { get; set; }
    }
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ILegendOverlayHost : IChartPluginHost
    {
        ILegendDescriptor _legendOverlayDefinition { get; }

        ILegendItemBuilder _getLegendItemsBuilder();
    }
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Produces a title string on demand and takes no arguments.
    /// </summary>
    internal delegate string LegendTitleProvider();
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ILegendItemSorter : IInterfaceQuery
    {
        /// <summary>
        /// Returns a list of item views, given the plot area view, the views to order and the
        /// legend option.
        /// </summary>
        System.Collections.Generic.List<ILegendItemView> Sort(IPlotView2 plotAreaView, System.Collections.Generic.List<ILegendItemView> itemViews, LegendOption3 option);
    }

    internal interface ILegendItemSorterBuilderHost : IInterfaceQuery
    {
        ILegendItemSorter build(ILegend legend);
    }
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ILegendSortValueBuilder
    {
        /// <summary>
        /// Builds one AggregateValue to order an item by, from the item data and a sort definition.
        /// </summary>
        AggregateValue _buildSortValue(ILegendItemData item, ISortDefinition sortDefinition);
    }

    internal interface ILegendSortValuePolicyHost : IInterfaceQuery
    {
        ILegendSortValueBuilder _buildSortValuePolicy();
    }
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ILegendSymbolColorBuilder
    {
        IColor _buildLegendSymbolColor(ILegendSymbol symbol);
    }

    internal interface ILegendSymbolStyleBuilder2
    {
        /// <summary>
        /// Builds the symbol style from the symbol, the render state and a filtered flag, so
        /// filtered items can get a different style.
        /// </summary>
        IStyle2 _buildLegendSymbolStyle(ILegendSymbol symbol, IRenderState state, bool filtered);
    }

    internal interface ILegendSymbol
    {
        ILegendSymbolColorBuilder _colorBuilder { get; }

        bool _showSymbol();

        ILegendItemView _legendItemView();

        IPlotDefinition2 _getPlotDefinition();

        void _setPlotDefinition(IPlotDefinition2 plotDefinition);

        IMarkerStyle _getDataPointStyleOption();

        ISelectionStyleOption _getSelectedStyle();

        ISelectionStyleOption _getUnselectedStyle();

        TextStyle _getTextStyle();

        void _bindLegendItem(ILegendItemView itemView);

        ISize _measureSymbolSize(IRenderSurface render, double size);

        void render(IRenderSurface render, IRectangle rectangle, IRenderState state);
    }

    internal interface ILegendSymbolViewBuilder
    {
        ILegendSymbol _buildLegendSymbolView(IPlotDefinition2 plotDefinition);

        IValueEquality<PlotConfigOption> _plotConfigOptionUsageEqualityComparer { get; }
    }

    internal interface IPlotDataBuilder
    {
        IPlotData _buildPlotData(IPlotDefinition2 plotDefinition, IDataSource dataSource);
    }
}
