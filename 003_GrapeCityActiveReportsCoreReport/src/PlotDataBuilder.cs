/*
 * Chooses and initializes the plot data for a definition. Only an IPlotDataModel whose value array
 * has the loader-supplied length qualifies. The value encoding at the loader-supplied index then
 * decides the type: a field encoding gives a ParallelPlotBuilder, an aggregated encoding together
 * with a category encoding gives a ParallelPlot, and anything else gives null. _initialize runs
 * only on a non-null result.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PlotDataBuilder : IPlotDataBuilder
	{
		public IPlotData _buildPlotData(IPlotDefinition2 a, IDataSource b)
		{
			if (!(a is IPlotDataModel))
			{
				return null;
			}
			IPlotData plotData = this.CreateSeries((IPlotDataModel)a, b);
			if (plotData != null)
			{
				plotData._initialize();
			}
			return plotData;
		}

		protected IPlotData CreateSeries(IPlotDataModel a, IDataSource b)
		{
			IValueEncoding[] array = a._getValueDefinitions();
			if (array == null)
			{
				return null;
			}
			if (array.Length != ChartDataLoader.GetIntValue(1))
			{
				return null;
			}
			IValueEncoding valueDefinition = ArrayExtensions.Get<IValueEncoding>(array, ChartDataLoader.GetIntValue(0));
			if (valueDefinition is IFieldEncodingDefinition)
			{
				return new ParallelPlotBuilder(b, a, (IFieldEncodingDefinition)valueDefinition);
			}
			if (valueDefinition is IAggregatedValueEncoding && a._getCategoryEncodingDefinition() != null)
			{
				return new ParallelPlot(b, a, (IAggregatedValueEncoding)valueDefinition, a._getCategoryEncodingDefinition());
			}
			return null;
		}

		public PlotDataBuilder()
		{
		}
	}
}
