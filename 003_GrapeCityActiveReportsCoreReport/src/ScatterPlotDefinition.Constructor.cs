namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal partial class ScatterPlotDefinition<T1>
	{
		/// <summary>
		/// A scatter plot of the plot area: its encodings are built from the plot option by the
		/// encoding definitions builder of parallel plots.
		/// </summary>
		public ScatterPlotDefinition(T1 definition, ISchema schema, PlotOption2 option, string coordinateSystemType, IPlotViewBuilder viewBuilder, IPlotDataBuilder dataBuilder, ILegendSymbolViewBuilder legendSymbolBuilder, ILegendAdopter legendAdopter)
			: base(definition, schema, option, coordinateSystemType, viewBuilder, dataBuilder, new EncodingDefinitionsBuilder(), legendSymbolBuilder, legendAdopter)
		{
		}
	}
}
