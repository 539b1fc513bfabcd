/*
 * Shared registry of cluster key builders. The single instance is created lazily with
 * DefaultClusterKeyBuilder as its only built-in item. Only plugins that implement
 * IClusterKeyBuilder are accepted, and _clusterKeyBuilders returns the builder of each resolved
 * entry in the order Resolve yields them.
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.Internal;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class ClusterKeyBuilderRegistry : PluginRegistryBase<IClusterKeyBuilder>
  {
    private static ClusterKeyBuilderRegistry instance;

    public const string _pluginType = "ClusterKeyBuilder";

    /// <summary>
    /// The synchronized static method locks on the type, so racing first calls still create just
    /// one instance.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public static ClusterKeyBuilderRegistry _defaultBuildInClusterKeyBuilders()
    {

#pragma warning disable 420, 252, 618
      if (instance == null)
#pragma warning restore 420, 252, 618
      {
        instance = new ClusterKeyBuilderRegistry(new List<IClusterKeyBuilder>()
        {
          new DefaultClusterKeyBuilder()
        }, _pluginType);
      }

      return instance;
    }

    public ClusterKeyBuilderRegistry(List<IClusterKeyBuilder> items, string pluginType)
      : base(items, pluginType)
    {
    }

    protected override IClusterKeyBuilder CreateItem(IPlugin plugin)
    {

#pragma warning disable 252
      if (plugin is IClusterKeyBuilder)
#pragma warning restore 252
      {
        return (object)plugin as IClusterKeyBuilder;
      }

      return null;
    }

    /// <summary>
    /// Both arguments may be omitted; they default to null and are passed straight to Resolve.
    /// </summary>
    public List<IClusterKeyBuilder> _clusterKeyBuilders(List<IPluginConfig> configs = null, PluginCollection plugins = null)
    {
      return ArrayExtensions.Map<IClusterKeyBuilder, PluginEntry<IClusterKeyBuilder>>(Resolve(configs, plugins), entry => entry.item);
    }
  }
}
