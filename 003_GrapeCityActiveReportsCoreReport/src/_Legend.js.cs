/*
 * Declares legend views and their layout. Legend views are pushed into a layout engine each with a
 * rectangle, and layout takes no arguments, so it works on what has been pushed, while a layouter
 * arranges legend bounds horizontally or vertically. An ILegendView reports its option, position,
 * label position, margin, orientation and icon color, reaches its content view, list view and plot
 * area view, and can scroll as an IScrollHost. Adopters apply a legend to a plot area view,
 * initializers prepare it, and both are built through interface-query hosts.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ILegendLayoutEngine
    {
        void Push(ILegendView legendView, IRectangle rectangle);

        void layout();
    }

    internal interface ILegendView : IRectangleView, IView, IInterfaceQuery, IMeasurable, ILayoutable, IRectangularBounds, IStyleHolder, IScrollHost, IDisposableView, ILegendInfo, IElementView, IChartBinding, IShapeContainer
    {
        LegendOption3 _option { get; }

        GrapeCity.DataVisualization.Options.LegendPosition _position();

        GrapeCity.DataVisualization.Options.Position _labelPosition();

        Margin _margin();

        GrapeCity.DataVisualization.Chart.Orientation _orientation();

        IColor _iconColor();

        ILegendContainerView _contentView();

        ILegendListView _legendListView();

        IPlotView2 _getPlotAreaView();

        void _internalParentView(ILegendListView listView);

        ILayoutOptions _legendsOption();

        bool _isVertical();

        bool _canScroll();

        ISize _getScrollContentSize();

        void _refresh();

        ILegendDescriptor _getDefinition();
    }

    internal interface ILegendLayouter
    {
        void layoutHorizontal(System.Collections.Generic.List<LegendBounds> bounds);

        void layoutVertical(System.Collections.Generic.List<LegendBounds> bounds);
    }

    internal interface ILegendsHost : ILegend, IInterfaceQuery
    {
        /// <summary>
        /// A legend that holds other legends while being an ILegend itself.
        /// </summary>
        System.Collections.Generic.List<ILegend> _legends { get; }
    }

    internal interface ILegendAdopter
    {
        void _apply(IPlotView2 plotAreaView, ILegend legend);
    }

    internal interface ILegendAdopterBuilderHost : IInterfaceQuery
    {
        ILegendAdopter _buildLegendAdopter(IPlotDefinition2 plotDefinition);
    }

    internal interface ILegendTitleView : IRectangleView, IView, IInterfaceQuery, IMeasurable, ILayoutable, IShapeView, ITitled, IElementView, IChartBinding, IShapeContainer
    {
        GrapeCity.DataVisualization.Options.TextOverflow _textOverflow();
    }

    internal interface ILegendInitializer
    {
        void Init(IPlotView2 plotAreaView);
    }

    internal interface ILegendInitializerBuilderHost : IInterfaceQuery
    {
        ILegendInitializer _buildLegendInitializer(ILegend legend);
    }
}
