namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract partial class PlotDefinitionBase<T0>
    {
        // A cartesian plot definition: the plot built from its option, its value and detail encodings read, and its
        // views ordered as its hover behavior and selection or stacking ask.
        public PlotDefinitionBase(T0 definition, ISchema schema, PlotOption2 option, IPlotViewBuilder viewBuilder, IPlotDataBuilder dataBuilder, IEncodingsDefinitionBuilder<IEncodingsDefinitionSource> encodingsBuilder, ILegendSymbolViewBuilder symbolViewBuilder, ILegendAdopter defaultLegendAdopter = null)
            : base(definition, schema, option, viewBuilder, dataBuilder, encodingsBuilder, symbolViewBuilder, defaultLegendAdopter)
        {
            LoadEncodingDefinitions();
            _visualViewOrderComparer = new CompositeViewOrderComparer(this);
        }
    }
}
