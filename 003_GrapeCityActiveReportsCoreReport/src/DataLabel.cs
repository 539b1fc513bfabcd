/*
 * Describes data labels in three layers. A builder makes a label definition from a plot
 * definition, label options and plugin config. The definition supplies the label option and its
 * clone factory, and builds a label container view for a plot view. That container walks its label
 * shapes with a visitor whose context must be an IEventState, and each point label links back to
 * its chart point view.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    interface IDataLabelDefinitionBuilder : IInterfaceQuery
    {
        IDataLabelDefinition _buildDataLabelDefinition(IPlotDefinition2 plotDefinition, DataLabelOptions2 options, IPluginConfig config);
    }
    interface IDataLabelDefinition : IChartPluginHost, IAxisProvider, IPlotDefinitionHost
    {
        ILabelBase _getDataLabelOption();
        ICloneFactory<ILabelBase> _getDataLabelOptionCloneMarker();
        IDataLabelView _buildLabelContainerView(IPlotViewBase plotView);
    }
    interface IDataLabelView : IPlotAdditionView, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
    {
        IDataLabelDefinition _getDefinition();
        OverlappingLabels _getOverlappingLabels();
        void _traverseLabelView<TContext>(IViewVisitor<IShapeView, TContext> visitor, TContext context)
            where TContext : IEventState;
    }
    interface IPointLabelView : ILabelView, IOverlappable, IShapeView, IView, IInterfaceQuery, IElementView, IChartBinding
    {
        IChartPointView _getPointView();
        void _layout(IRenderSurface surface, IRectangle rectangle, IRenderState state);
    }
}
