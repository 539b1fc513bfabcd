/*
 * Builds a BarPlotView only when the definition is a bar definition and the data is a cartesian
 * data model. Any other combination yields null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class BarPlotViewBuilder : IPlotViewBuilder
    {
        public BarPlotViewBuilder()
        {

        }

        public IPlotViewBase _buildPlotView(IPlotAreaView data, IPlotDefinition2 dm, IPlotData pc)
        {
            if ((dm as IBarPlotDefinition) != null && (pc as ICartesianPlotDataModel) != null)
            {
                var baseDataModel = (IBarPlotDefinition)(dm);
                return new BarPlotView(data, baseDataModel, pc as ICartesianPlotDataModel);
            }
            return null;
        }
    }
}
