/*
 * Builds a ParallelPlotView only when the definition is a plot data model, the data is a parallel
 * plot model, the plot type matches, a plot area exists, and the first value definition is a field
 * encoding. Every other case yields null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ParallelPlotViewBuilder : IPlotViewBuilder
	{
		public IPlotViewBase _buildPlotView(IPlotAreaView plotArea, IPlotDefinition2 definition, IPlotData data)
		{
			if (definition is IPlotDataModel && data is IParallelPlotDataModel && definition._plotOption.type == TextResources.DecodeText("", 61796) && plotArea != null)
			{
				IPlotDataModel plotModel = definition as IPlotDataModel;
				IValueEncoding[] valueDefinitions = plotModel._getValueDefinitions();
				if (valueDefinitions != null && valueDefinitions.Length != 0 && ArrayExtensions.Get<IValueEncoding>(valueDefinitions, ChartDataLoader.GetIntValue(0)) is IFieldEncodingDefinition)
				{
					return new ParallelPlotView<IPlotAreaView>(plotArea, plotModel, data as IParallelPlotDataModel);
				}
			}
			return null;
		}
		public ParallelPlotViewBuilder()
		{
		}
	}
}
