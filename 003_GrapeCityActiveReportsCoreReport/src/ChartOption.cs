/*
 * Declares the contracts for coordinate systems. A definition builder turns a plot-area
 * definition, a type string and optional horizontal and vertical alignment into an
 * ICoordinateSystemDefinition, and a view builder pairs that definition with a layout plot view to
 * produce an ICoordinateSystemView. The view and its IPlotListView each list plot views and add
 * new ones, and the view also exposes reset, data-layout and render-layout steps and its
 * horizontal and vertical view sizes. Polar contracts carry a _radius and a _radian value, and a
 * settable target accepts a radius and a center point.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ICoordinateSystemDefinitionBuilder : IInterfaceQuery
    {
        ICoordinateSystemDefinition _buildCoordinateSystemDefinition(IPlotAreaDefinition plotAreaDefinition, string type, System.Nullable<GrapeCity.DataVisualization.Options.HAlign> hAlign, System.Nullable<GrapeCity.DataVisualization.Options.VAlign> vAlign);
    }

    internal interface ICoordinateSystemView : IView, IInterfaceQuery, IIdentifiable, IDisposableView, IChartBinding
    {
        ICoordinateSystemDefinition _getDefinition();
        IPlotView _getLayoutView();
        IPlotListView _getPlotListView();
        IPlotViewBase[] _getPlotViews();
        void _addPlotView(IPlotViewBase plotView);
        double _horizontalViewSize { get; set; }
        double _verticalViewSize { get; set; }
        IRectangle _rectangle();
        void _resetData();
        void _layoutData();
        void _layout(IRenderSurface render, IRectangle rectangle, IRenderState state);
    }

    internal interface ICoordinateSystemViewBuilder
    {
        ICoordinateSystemView _buildCoordinateSystemView(IPlotView layoutView, ICoordinateSystemDefinition definition);
    }

    internal interface IPlotListView : IScrollableView, IRectangleView, IView, IInterfaceQuery, ILayoutable
    {
        ICoordinateSystemView _getCoordinateSystemView();
        IPlotViewBase[] _getPlotViews();
        void _addPlotView(IPlotViewBase plotView);
    }
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IPolarSettable : IInterfaceQuery
    {
        void _setRadius(double radius);

        void _setCenter(IPoint center);
    }

    internal interface IPolarCoordinate : ICloneable<IPolarCoordinate>, IValueEquatable<IPolarCoordinate>
    {
        double _radius { get; set; }

        double _radian { get; set; }
    }
}
