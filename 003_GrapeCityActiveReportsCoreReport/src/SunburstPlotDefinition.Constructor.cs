namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal partial class SunburstPlotDefinition<TPlot>
  {
  /// <summary>
  /// A sunburst plot: its data as a hierarchy, its encodings those of a hierarchical plot, its view a sunburst.
  /// </summary>
  public SunburstPlotDefinition(TPlot definition, ISchema schema, PlotOption2 option, ILegendAdopter defaultLegendAdopter)
    : base(definition, schema, option, new SunburstPlotViewBuilder(), new LegendPlotBuilder(), new EncodingDefinitionBuilder(), null, defaultLegendAdopter)
    {
    }
  }
}
