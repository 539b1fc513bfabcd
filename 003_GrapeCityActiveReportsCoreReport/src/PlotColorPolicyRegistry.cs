/*
 * Keeps one lazily created shared registry of plot color policy providers and picks a color
 * builder for a plot view by asking the resolved provider entries in order, where the first one
 * that returns a builder wins.
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.Rdl;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PlotColorPolicyRegistry : PluginRegistryBase<IPlotColorPolicyProvider>
	{
		private static PlotColorPolicyRegistry instance;

		public const string _pluginType = "PlotColorPolicy";

		/// <summary>
		/// Synchronized on a static method locks on the type, so concurrent first calls create only
		/// one instance.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public static PlotColorPolicyRegistry _defaultBuilders()
		{
			if (instance == null)
			{
				instance = new PlotColorPolicyRegistry(new List<IPlotColorPolicyProvider>(), TextResources.DecodeText("", 58370));
			}
			return instance;
		}

		public PlotColorPolicyRegistry(List<IPlotColorPolicyProvider> providers, string name) : base(providers, name)
		{
		}

		/// <summary>
		/// A plugin that does not implement the provider interface yields null here.
		/// </summary>
		protected override IPlotColorPolicyProvider CreateItem(IPlugin plugin)
		{
			return plugin as IPlotColorPolicyProvider;
		}

		/// <summary>
		/// Returns null when no resolved entry produces a builder, including when resolution yields
		/// no entries.
		/// </summary>
		public IPlotColorBuilder _plotColorPolicy(IPlotViewBase view, List<IPluginConfig> configs, PluginCollection plugins = null)
		{
			foreach (PluginEntry<IPlotColorPolicyProvider> item in Resolve(configs, plugins))
			{
				IPlotColorBuilder builder = item.item._buildPlotColorPolicy(view, item.option);
				if (builder != null)
				{
					return builder;
				}
			}
			return null;
		}
	}
}
