namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class RankflowChartDefinition<T>
    {
        /// <summary>
        /// A rankflow plot's definition: a parallel plot whose encodings come from the encoding definitions builder,
        /// with the rankflow settings of its configuration (none when it has no advanced settings).
        /// </summary>
        public RankflowChartDefinition(T definition, ISchema schema, PlotOption2 option, string coordinateSystemType, IPlotViewBuilder viewBuilder, IPlotDataBuilder dataBuilder, ILegendSymbolViewBuilder legendSymbolBuilder, ILegendAdopter legendAdopter)
            : base(definition, schema, option, coordinateSystemType, viewBuilder, dataBuilder, new EncodingDefinitionsBuilder(), legendSymbolBuilder, legendAdopter)
        {
            rankflowOption = ResolveRankflowOption(option.config)?.rankflow;
        }
    }
}
