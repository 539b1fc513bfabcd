/*
 * Describes plot layout and element-view contracts. A layout builder makes an IPlotLayout for a
 * cartesian plot view and a plugin list, and that layout offers _layout and _percentagewise on the
 * view. A view-size policy, built per plot view, maps a size to a horizontal or vertical view size
 * given an optional value. Element views link upward through parent, and each reports its
 * ElementType.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IPlotLayoutBuilder : IInterfaceQuery
    {
        IPlotLayout buildPlotLayout(ICartesianPlotView plotView, List<IPluginConfig> plugins);
    }

    interface ISeriesContainer : IPlotModel, IElementView, IChartBinding, IInterfaceQuery
    {
        List<IAxesSeries> seriesList { get; }
    }
    interface IAxisViewBuilder : IInterfaceQuery
    {
        IAxisView buildAxisView(ICoordinateSystemView coordinateSystemView, IAxisDefinition axisDefinition);
    }
    interface IPlotLayout : IInterfaceQuery
    {
        void _layout(ICartesianPlotView plotView);
        void _percentagewise(ICartesianPlotView plotView);
    }
    interface IViewSizePolicy
    {
        double horizontalViewSize(double size, IPlotView plotView, double? value);
        double verticalViewSize(double size, IPlotView plotView, double? value);
    }
    interface IViewSizePolicyBuilder : IInterfaceQuery
    {
        IViewSizePolicy build(IPlotView plotView);
    }
    interface ILabelElement : IElementView, IChartBinding, IInterfaceQuery
    {
        string Text { get; }
        bool visible { get; set; }
    }
    interface IElementView : IChartBinding, IInterfaceQuery
    {
        ElementType ElementType { get; }
        IElementView parent { get; }
    }
}
