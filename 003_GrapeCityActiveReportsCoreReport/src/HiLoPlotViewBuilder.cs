/*
 * Creates a PlotView when the definition is an IHiLoSeriesDefinition, casting the plot data to
 * ICartesianPlotDataModel; any other definition yields null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class HiLoPlotViewBuilder : IPlotViewBuilder
	{
		public IPlotViewBase _buildPlotView(IPlotAreaView a, IPlotDefinition2 b, IPlotData c)
		{
			if ((b is IHiLoSeriesDefinition? 0 : 1) == 0)
			{
				return new PlotView<IPlotAreaView>(a, b as IHiLoSeriesDefinition, c as ICartesianPlotDataModel);
			}
			return null;
		}
	}
}
