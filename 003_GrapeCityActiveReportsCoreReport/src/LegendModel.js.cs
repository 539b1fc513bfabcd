/*
 * Declares specialised legends and how legends are merged. A linear color legend exposes its color
 * scale, value color provider, ticks, a gradient per value and a format string, and gives a color
 * for a point view; lightness and size legends return a nullable double per point view. A merge
 * policy, built from a list of legends, turns a list of legends into another list with an
 * ILegendOptionPicker, and an overlay legend lists several legend descriptors.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ILinearColorLegend : ILegend, IInterfaceQuery
    {
        IColorScale _linearScale();

        IValueColorProvider _getColorProvider();

        IColor _getColorByPoint(IChartPointView pointView);
        
        System.Collections.Generic.List<double> _ticks();

        ILinearGradient _linearColor(double value);

        string _format();
    }

    internal interface ILightnessLegend : ILegend, IInterfaceQuery
    {
        double? _getLightnessByPoint(IChartPointView pointView);
    }

    internal interface ISizeLegend : ILegend, IInterfaceQuery
    {
        double? _getSizeByPoint(IChartPointView pointView);
    }
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ILegendMergePolicy : IInterfaceQuery
    {
        System.Collections.Generic.List<ILegend> _merge(System.Collections.Generic.List<ILegend> legends, ILegendOptionPicker optionPicker);
    }

    internal interface ILegendMergePolicyBuilderHost : IInterfaceQuery
    {
        ILegendMergePolicy _buildLegendMergePolicy(System.Collections.Generic.List<ILegend> legends);
    }

    internal interface IOverlayLegend : ILegend, IInterfaceQuery
    {
        System.Collections.Generic.List<ILegendDescriptor> _definitions { get; }
    }
}
