/*
 * Declares how legend layers are built and laid out. A layer definition, built from a plugin
 * config, supplies separate front and back layer view builders and a legend view builder. A layer
 * view is built from a plot area view and its legend views, and a list view from a layer view and
 * a list of legend views. The layer's _layout takes a surface, a rectangle and a render state and
 * returns a rectangle, while a list view reports an optional group width and maximum group width.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ILegendLayerDefinition
    {
        ILegendLayerViewBuilder _frontLegendLayerViewBuilder { get; }

        ILegendLayerViewBuilder _backLegendLayerViewBuilder { get; }

        ILegendViewBuilder _getLegendViewBuilder();
    }

    internal interface ILegendLayerDefinitionBuilderHost : IInterfaceQuery
    {
        ILegendLayerDefinition _buildLegendLayerDefinition(IPluginConfig config);
    }

    internal interface ILegendLayerView : IView, IInterfaceQuery, IDisposableView
    {
        IPlotView2 _getPlotAreaView();

        System.Collections.Generic.List<ILegendView> _getLegendViews();

        IRectangle _layout(IRenderSurface render, IRectangle rectangle, IRenderState state);
    }

    internal interface ILegendLayerViewBuilder
    {
        ILegendLayerView _buildLegendLayerView(IPlotView2 plotAreaView, System.Collections.Generic.List<ILegendView> legendViews);
    }

    internal interface ILegendListView : IRectangleView, IView, IInterfaceQuery, ILayoutable, IDisposableView
    {
        ILegendLayerView _getLegendLayerView();

        System.Collections.Generic.List<ILegendView> _legendViews();

        double? _groupWidth();

        double? _groupMaxWidth();
    }

    internal interface ILegendListViewBuilder
    {
        ILegendListView _buildLegendListView(ILegendLayerView layerView, System.Collections.Generic.List<ILegendView> legendViews);
    }
}
