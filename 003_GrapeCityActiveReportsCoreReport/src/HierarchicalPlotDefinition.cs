namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class HierarchicalPlotDefinition<TDefinition>
    {
        /// <summary>
        /// A treemap plot: its data as a hierarchy, its encodings those of a hierarchical plot, its view a treemap.
        /// </summary>
        public HierarchicalPlotDefinition(TDefinition definition, ISchema schema, PlotOption2 option, ILegendAdopter defaultLegendAdopter)
            : base(definition, schema, option, new PlotViewFactory6(), new LegendPlotBuilder(), new EncodingDefinitionBuilder(), null, defaultLegendAdopter)
        {
        }
    }
}
