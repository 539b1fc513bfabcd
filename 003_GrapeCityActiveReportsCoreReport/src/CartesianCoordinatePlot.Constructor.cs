namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal partial class CartesianCoordinatePlot<T>
  {
    /// <summary>
    /// A cartesian plot drawn as a group of series; builders not given are the cartesian ones: the group view,
    /// the cartesian data and the cartesian encodings.
    /// </summary>
    public CartesianCoordinatePlot(T definition, ISchema schema, PlotOption2 option, IPlotViewBuilder viewBuilder, IPlotDataBuilder dataBuilder, IEncodingsDefinitionBuilder<IEncodingsDefinitionSource> encodingsBuilder)
      : base(definition, schema, option, viewBuilder ?? new SecondaryPlotViewFactory(), dataBuilder ?? new ViewFactoryBase(), encodingsBuilder ?? new ChartEncodingBuilder(null, null), null)
    {
    }
  }
}
