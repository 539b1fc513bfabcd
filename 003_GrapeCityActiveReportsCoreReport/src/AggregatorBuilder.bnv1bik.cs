/*
 * Registry of aggregator builder hosts that hands out one shared default instance seeded with the
 * default AggregatorBuilder. Callers ask it for an aggregator, and it returns the first non-null
 * result from the resolved hosts.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// default aggregator builder registry
	/// </summary>
	internal class AggregatorBuilders : PluginRegistryBase<IAggregatorBuilderHost>
	{
		private static AggregatorBuilders _defaultInstance;
		public const string _pluginType = "Aggregator";

		/// <summary>
		/// Synchronized locks the static method on the type, so concurrent first calls cannot both
		/// see null and build separate instances.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static AggregatorBuilders _defaultBuildInAggregatorBuilders()
		{
			if (_defaultInstance == null)
			{
				_defaultInstance = new AggregatorBuilders(new List<IAggregatorBuilderHost>() {
					AggregatorBuilder._defaultAggregatorBuilder}, TextResources.DecodeText("", 57402));
			}
			return _defaultInstance;
		}

		public AggregatorBuilders(List<IAggregatorBuilderHost> descriptors, string type) : base(descriptors, type)
		{ }

		/// <summary>
		/// Plugins that are not IAggregatorBuilderHost yield null instead of throwing.
		/// </summary>
		protected override IAggregatorBuilderHost CreateItem(IPlugin plugin)
		{
			if (plugin is IAggregatorBuilderHost)
			{
				return plugin as IAggregatorBuilderHost;
			}
			return null;
		}

		public IAggregator _getAggregator(PluginCollection item = null)
		{
			// Entries are tried in resolve order, and the first builder returning an aggregator
			// wins; null means no entry produced one.
			foreach (PluginEntry<IAggregatorBuilderHost> descriptor in Resolve(null, item))
			{
				IAggregator aggregator = descriptor.item._buildAggregator();
				if (aggregator != null)
				{
					return aggregator;
				}
			}
			return null;
		}
	}
}
