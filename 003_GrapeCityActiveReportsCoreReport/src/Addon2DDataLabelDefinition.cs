/*
 * Defines a chart data label that uses the shared plot text option clone marker and lays itself
 * out with a PointLabelLayout.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class Addon2DDataLabelDefinition : DataLabelViewBase<DataLabelOptions2>
    {
        public Addon2DDataLabelDefinition(IPlotDefinition2 state, DataLabelOptions2 options) :
            base(state, options)
        {
        }
        public override ICloneFactory<ILabelBase> _getDataLabelOptionCloneMarker()
        {
            return PlotConfigTextOptionCloner._plotConfigTextOptionCloneMarker;
        }

        public override IDataLabelView _buildLabelContainerView(IPlotViewBase options)
        {
            // Only cartesian plot views get a container view; any other plot view yields null.
            if (options is ICartesianPlotView)
            {
                return new PointLabelLayout(options as ICartesianPlotView, this);
            }
            return null;
        }
    }
}
