/*
 * Keeps one shared registry of plugins that own bar width policies and chooses the policy to use.
 * The registry is created lazily with no built-in items. Resolving configured plugins through it,
 * the first owner that builds a non-null policy wins; if none does, the shared default from
 * BarWidthOptionPolicy is returned.
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.Internal;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class BarWidthOptionPolicyRegistry : PluginRegistryBase<IBarWidthPolicyOwner>
  {
    private static BarWidthOptionPolicyRegistry instance;

    public const string _pluginType = "BarWidthOptionPolicy";

    /// <summary>
    /// A synchronized static method locks on the type, so concurrent first calls still create only
    /// one instance.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public static BarWidthOptionPolicyRegistry _defaultBuildInBarWidthOptionPolicyBuilders()
    {

#pragma warning disable 420, 252, 618
      if (instance == null)
#pragma warning restore 420, 252, 618
      {
        instance = new BarWidthOptionPolicyRegistry(new List<IBarWidthPolicyOwner>(), _pluginType);
      }

      return instance;
    }

    public BarWidthOptionPolicyRegistry(List<IBarWidthPolicyOwner> items, string pluginType)
      : base(items, pluginType)
    {
    }

    protected override IBarWidthPolicyOwner CreateItem(IPlugin plugin)
    {

#pragma warning disable 252
      // A plugin that does not implement IBarWidthPolicyOwner yields null.
      if (plugin is IBarWidthPolicyOwner)
#pragma warning restore 252
      {
        return (object)plugin as IBarWidthPolicyOwner;
      }

      return null;
    }

    public IBarWidthCalculator _barWidthOptionPolicy(List<IPluginConfig> configs, PluginCollection plugins = null)
    {
      foreach (var entry in Resolve(configs, plugins))
      {
        var policy = entry.item.buildBarWidthOptionPolicy();

#pragma warning disable 252, 618
        if (policy != null)
#pragma warning restore 252, 618
        {
          return policy;
        }
      }

      return BarWidthOptionPolicy._policy;
    }
  }
}
