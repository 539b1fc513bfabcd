namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal abstract partial class EncodingsDefinitionBase<T>
  {
    /// <summary>
    /// A hierarchical plot definition: the plot built from its option, then its value and detail encodings
    /// taken from the first encodings.
    /// </summary>
    protected EncodingsDefinitionBase(T definition, ISchema schema, PlotOption2 option, IPlotViewBuilder viewBuilder, IPlotDataBuilder dataBuilder, IEncodingsDefinitionBuilder<IEncodingsDefinition3> encodingsBuilder, ILegendSymbolViewBuilder symbolViewBuilder = null, ILegendAdopter defaultLegendAdopter = null)
      : base(definition, schema, option, viewBuilder, dataBuilder, encodingsBuilder, symbolViewBuilder, defaultLegendAdopter)
    {
      ApplyDefinitions();
    }
  }
}
