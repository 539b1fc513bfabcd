/*
 * Keeps a catalog of plugins that can build plot layout definitions, and asks them in turn for a
 * definition for a chart model. One shared catalog is created lazily with an empty builder list.
 * CreateItem admits only plugins that are builders, and _layoutDefinition uses the first non-null
 * result, falling back to a default plot.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class LayoutPluginCatalog : PluginRegistryBase<IPlotDefinitionBuilder>
	{
		private static LayoutPluginCatalog defaultInstance;
		public const string _pluginType = "Layout";
		/// <summary>
		/// Synchronized on a static method locks on the type, so concurrent first calls still
		/// create a single shared catalog.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public static LayoutPluginCatalog _defaultBuildInLayoutBuilders()
		{
			if(defaultInstance == null)
			{
				defaultInstance = new LayoutPluginCatalog(new List<IPlotDefinitionBuilder>(), TextResources.DecodeText("", 62115));
			}
			return defaultInstance;
		}
		protected override IPlotDefinitionBuilder CreateItem(IPlugin plugin)
		{
			if(plugin is IPlotDefinitionBuilder)
			{
				return plugin as IPlotDefinitionBuilder;
			}
			return null;
		}
		public LayoutPluginCatalog(List<IPlotDefinitionBuilder> builders, string pluginType) : base(builders, pluginType)
		{
		}
		public IPlotDefinition _layoutDefinition(IChartModel model, ITypeOptions typeOptions, List<PlotOption2> plotOptions, List<IAxis2> axisOptions, List<IPluginConfig> pluginConfigs)
		{
			// The order Resolve returns decides precedence: the first builder that returns a
			// non-null definition wins and later ones are never asked.
			foreach(PluginEntry<IPlotDefinitionBuilder> entry in Resolve(pluginConfigs, model._pluginCollection))
			{
				IPlotDefinition definition = entry.item._buildLayoutDefinition(model, typeOptions, plotOptions, axisOptions);
				if(definition != null)
				{
					return definition;
				}
			}
			// Reached when no resolved builder produced a definition, including when Resolve
			// yields no entries.
			return new ChartPlotDefault(model, plotOptions, axisOptions, null);
		}
	}
}
