/*
 * Declares the legend model and the policies around it. An ILegend is initialised and refreshed
 * against a plot area view, reports its labels, option, definition, visual type and availability,
 * and finds the plot views it relates to; an itemized legend adds a list of items. Built policies
 * return the chart point views for a legend on a plot area view and provide a color iterator per
 * plot area view, and an option picker finds a LegendOption3 for a plot definition and legend type
 * alongside its list of merge options.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ILegendDataPointsPolicy : IInterfaceQuery
    {
        System.Collections.Generic.List<IChartPointView> _getPointViews(IPlotView2 plotAreaView, ILegend legend);
    }

    internal interface ILegendDataPointsPolicyBuilderHost : IInterfaceQuery
    {
        ILegendDataPointsPolicy _buildDataPointsPolicy(ILegend legend);
    }

    internal interface ILegendContainerView : IScrollableView, IRectangleView, IView, IInterfaceQuery, ILayoutable, IMeasurable
    {
        ILegendView _legendView();

        /// <summary>
        /// _restore takes no arguments, so whatever state it returns to must be held by the
        /// container itself.
        /// </summary>
        ISize _enlarge();

        void _restore();

        bool _intersectWith(RotatedShape shape);

        GrapeCity.DataVisualization.Chart.Orientation _orientation();
    }

    internal interface ILegend : IInterfaceQuery
    {
        System.Collections.Generic.List<string> _labels { get; }

        ILegendAdopter _getLegendAdopter();

        void Init(IPlotView2 plotAreaView);

        GrapeCity.DataVisualization.Chart.LegendVisualType _visualType();

        int Kind();

        LegendOption3 _getOption();

        bool _getAvailable();

        ILegendDescriptor _getDefinition();

        System.Collections.Generic.List<IPlotViewBase> _findRelatedPlotViews(IPlotView2 plotAreaView);

        void _refresh(IPlotView2 plotAreaView);
    }


    internal interface IItemizedLegend : ILegend, IInterfaceQuery
    {
        System.Collections.Generic.List<LegendItemBase> _items();
    }
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ILegendOptionPicker
    {
        System.Collections.Generic.List<LegendOption3> _mergeOptions { get; }

        LegendOption3 _findLegendOption(IPlotDefinition2 plotDefinition, GrapeCity.DataVisualization.Options.LegendType legendType);
    }
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IColorIteratorBuilderHost : IInterfaceQuery
    {
        IColorIterator _getColorIterator(IPlotView2 plotAreaView);
    }

    internal interface ILegendSpec
    {
        IPlotDefinition2 PlotDefinition { get; }

        GrapeCity.DataVisualization.Options.LegendType LegendType { get; }

        LegendOption3 Option { get; }

    }
}
