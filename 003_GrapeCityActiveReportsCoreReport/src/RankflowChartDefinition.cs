/*
 * Defines the chart definition for rankflow plots on top of the parallel plot base. It reports a
 * "category" data model type, starts its encodings as an empty collection, exposes the stored
 * rankflow option and turns a plot config into a rankflow option value.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;
    using GrapeCity.ActiveReports.Core.Rendering;
    using GrapeCity.ActiveReports.Core.Rendering.Dom;
    using System.Text.Json;

    internal partial class RankflowChartDefinition<T> : ParallelPlotBase<T, IEncodingCollection>, IRankflowPlotDataModel, IPlotDataModel, IPlotDefinition2, IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost
        where T : IPlotDefinition
    {
        private readonly RankflowOption rankflowOption;

        /// <summary>
        /// Returns the config itself when it already is a rankflow option value. Otherwise it wraps
        /// the raw JSON option in new settings, but only if that option has an "advanced" property,
        /// and carries over the strict-mode flag when the config has one. Any other config gives
        /// null.
        /// </summary>
        private RankflowOptionValue ResolveRankflowOption(PlotConfigOption config)
        {
            if (config is RankflowOptionValue value)
            {
                return value;
            }

            if (config.option().HasValue && JsonElementReader.HasNullableProperty(config.option(), "advanced"))
            {
                var strictMode = (config is IStrictModeOption) ? ((IStrictModeOption)config)._strictMode : default(System.Nullable<bool>);
                return new RankflowSettings(config.option(), strictMode);
            }

            return null;
        }

        protected override IEncodingCollection CreateEncodingsDefinition()
        {
            // Detail, value and both aggregated field lists start empty and every other slot is
            // null, so the definition begins with no encodings.
            return new EncodingDefinitions2(null, new System.Collections.Generic.List<IDetailEncoding>(), new System.Collections.Generic.List<IValueEncoding>(), null, null, null, null, null, new System.Collections.Generic.List<IAggregatedFieldEncoding>(), new System.Collections.Generic.List<IAggregatedFieldEncoding>());
        }

        public override string _getDataModelType()
        {
            // The fixed "category" string matches the plot type the plugin checks for before it
            // builds this definition.
            return "category";
        }

        public RankflowOption _getRankflowOption()
        {
            return rankflowOption;
        }
    }
}
