/*
 * Finds the point space policy for a plot view. It asks each plugin resolved from the configs, in
 * order, passing the plot view and that entry's own option. The first non-null result is returned.
 * The registry is one lazily created shared instance, and only plugins implementing
 * ISpacePolicyProvider become items.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using System.Collections.Generic;

  using System.Runtime.CompilerServices;

  using GrapeCity.ActiveReports.Core.ReportItems.Chart;

  using GrapeCity.DataVisualization.Chart;

  using GrapeCity.DataVisualization.Core.Utilities;

  internal class PointSpacePolicyRegistry : PluginRegistryBase<ISpacePolicyProvider>
  {
    private static PointSpacePolicyRegistry instance;

    public const string _pluginType = "PointSpacePolicy";

    /// <summary>
    /// Synchronized locks on the type for static methods, so the lazy creation below runs once even
    /// under concurrent calls.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public static PointSpacePolicyRegistry _buildInPointSpacePolicyBuilders()
    {
      if (instance == null)
      {
        instance = new PointSpacePolicyRegistry(new List<ISpacePolicyProvider>(), TextResources.DecodeText("", 59302));
      }

      return instance;
    }

    public PointSpacePolicyRegistry(List<ISpacePolicyProvider> items, string pluginType)
    :
    base(items, pluginType)
    {
      
    }

    protected override ISpacePolicyProvider CreateItem(IPlugin plugin)
    {
      if (plugin is ISpacePolicyProvider)
      {
        return plugin as ISpacePolicyProvider;
      }

      return null;
    }

    public IDonutShapeBuilder _pointSpacePolicy(IPlotViewBase plotView, List<IPluginConfig> configs, PluginCollection plugins = null)
    {
      using (var enumerator = Resolve(configs, plugins).GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          var entry = enumerator.Current;
          var policy = entry.item._buildPointSpacePolicy(plotView, entry.option);
          if (policy != null)
          {
            return policy;
          }
        }
      }

      // There is no built-in fallback here, so null means that no resolved plugin produced a
      // policy.
      return null;
    }
  }
}
