/*
 * Supplies the encoding definitions for a parallel plot. Each call builds a new
 * EncodingDefinitions2 with empty detail, value and two aggregated-field encoding lists, and null
 * for every other argument.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal partial class ParallelCoordinateSystemFactory<TPlotDefinition>: ParallelPlotBase<TPlotDefinition, IEncodingCollection>, ehz, IPlotDataModel, IPlotDefinition2, IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost where TPlotDefinition: IPlotDefinition
	{
		protected override IEncodingCollection CreateEncodingsDefinition()
		{
			return new EncodingDefinitions2(null, new List<IDetailEncoding>(), new List<IValueEncoding>(), null, null, null, null, null, new List<IAggregatedFieldEncoding>(), new List<IAggregatedFieldEncoding>());
		}
	}
}
