/*
 * Declares contracts used around chart axes and points. A point merger answers _canMerge for a
 * list of dimensions and produces a merged list with _merge, and a builder creates such a merger
 * from a dimension list. Range padding is prepared against a render surface and then read as
 * separate x and y lists. Ticks, labels, titles, grid lines and category values are exposed
 * through provider contracts that, like most here, also extend IInterfaceQuery.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    interface ITextHolder
    {
        string Text { get; }
    }
    interface IPointMerger : IInterfaceQuery
    {
        bool _canMerge(List<IDimension> dimensions);
        List<IDimension> _merge(List<IDimension> dimensions);
    }
    interface IPointMergerBuilder : IInterfaceQuery
    {
        IPointMerger _build(List<IDimension> dimensions);
    }
    interface IRangePadding : IInterfaceQuery
    {
        List<double> _xRangePadding();
        List<double> _yRangePadding();
        /// <summary>
        /// The padding getters take no surface, so anything surface-dependent they return has to
        /// come from state set by this call.
        /// </summary>
        void _preparePadding(IRenderSurface surface);
    }

    interface IAxisTick : IElementView, IChartBinding, IInterfaceQuery
    {
        AggregateValue value { get; }
        List<IChartItem> points { get; }
        bool contains(IPoint point);
        void _layout(ShapeBase shape);
        double _getTick();
    }
    interface ILabelsProvider : IInterfaceQuery
    {
        List<IHoverableModel> labels();
    }
    interface ITitleProvider : IInterfaceQuery
    {
        IHoverable2 title();
    }
    interface IGridLinesProvider : IInterfaceQuery
    {
        List<IOrientedAxis> gridLines();
    }
    interface IListFilter<T>
    {
        List<T> _filter(List<T> items);
    }
    interface ICategoryAxisData : IInterfaceQuery
    {
        List<IPointGroup> categoryValues { get; }
    }
    interface IAxisDefinitionBuilder : IInterfaceQuery
    {
        IAxisDefinition _buildAxisDefinition(ICoordinateSystemDefinition coordinateSystem, IPlotDefinition2 plotDefinition, IAxis2 axisOption, IPluginConfig config);
    }
}
