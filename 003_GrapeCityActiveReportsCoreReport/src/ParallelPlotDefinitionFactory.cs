/*
 * Supplies the encoding definitions for a parallel plot definition, and here it returns an empty
 * set.
 */
using GrapeCity.ActiveReports.Core.Data.DataEngine;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.Rdl;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class ParallelPlotDefinitionFactory<T0> : ParallelPlotBase<T0, IEncodingCollection>, IParallelPlotDefinition, IPlotDataModel, IPlotDefinition2, IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost where T0 : IPlotDefinition
    {
        /// <summary>
        /// Every list is new and empty and every other slot is null. No detail, value or aggregated
        /// field encodings exist until something fills them.
        /// </summary>
        protected override IEncodingCollection CreateEncodingsDefinition()
        {
            return new EncodingDefinitions2(null, new List<IDetailEncoding>(), new List<IValueEncoding>(), null, null, null, null, null, new List<IAggregatedFieldEncoding>(), new List<IAggregatedFieldEncoding>());
        }
    }
}
