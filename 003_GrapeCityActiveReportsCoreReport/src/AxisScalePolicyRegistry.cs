/*
 * Picks the axis scale object for a chart axis. Plugins resolved from the configs are asked first,
 * in order, and the first non-null answer wins. If none answers, a built-in scale is chosen by
 * ValueScaleType. The registry is one lazily created shared instance, and CreateItem keeps only
 * plugins that implement IAxisScalePolicyProvider.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using System.Collections.Generic;


  using System.Runtime.CompilerServices;
  using GrapeCity.ActiveReports.Core.ReportItems.Chart;

  using GrapeCity.ActiveReports.Core;

  using GrapeCity.DataVisualization.Chart;

  using GrapeCity.DataVisualization.Core.Base;

  using GrapeCity.DataVisualization.Core.Utilities;

  using GrapeCity.DataVisualization.Options;

  internal class AxisScalePolicyRegistry : PluginRegistryBase<IAxisScalePolicyProvider>
  {
    private static AxisScalePolicyRegistry instance;

    public const string _pluginType = "ScalePolicy";

    /// <summary>
    /// Synchronized on a static method locks on the type, so concurrent first calls still create
    /// only one instance.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public static AxisScalePolicyRegistry _defaultBuildInAxisScalePolicyBuilders()
    {
      if (instance == null)
      {
        instance = new AxisScalePolicyRegistry(new List<IAxisScalePolicyProvider>(), TextResources.DecodeText("", 60306));
      }

      return instance;
    }

    public AxisScalePolicyRegistry(List<IAxisScalePolicyProvider> items, string pluginType)
    :
    base(items, pluginType)
    {
      
    }

    /// <summary>
    /// A plugin that does not implement IAxisScalePolicyProvider yields null instead of an item.
    /// </summary>
    protected override IAxisScalePolicyProvider CreateItem(IPlugin plugin)
    {
      if (plugin is IAxisScalePolicyProvider)
      {
        return plugin as IAxisScalePolicyProvider;
      }

      return null;
    }

    public IAxisScale _axisScalePolicy(IAxisOptionModel axisOption, ValueScaleType scaleType, List<IPluginConfig> configs, PluginCollection plugins = null)
    {
      // The using block disposes the enumerator even when a policy is returned early from inside
      // the loop.
      using (var enumerator = Resolve(configs, plugins).GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          var policy = enumerator.Current.item.buildAxisScalePolicy(axisOption, scaleType);
          if (policy != null)
          {
            return policy;
          }
        }
      }

      // This fallback runs only when no plugin answered. Ordinal, Linear, Log and Time each map to
      // a shared built-in policy, and any other scale type returns null.
      if (scaleType == ValueScaleType.Ordinal)
      {
        return OrdinalAxisScale._ordinalAxisScalePolicy;
      }
      else
      {
        if (scaleType == ValueScaleType.Linear)
        {
          // For Linear, axisType 0 gets the x linear policy and every other axis type gets the y
          // one.
          if (axisOption.axisType == 0)
          {
            return LinearAxisScalePolicy._xLinearAxisScalePolicy;
          }
          else
          {
            return LinearAxisScalePolicy2._yLinearAxisScalePolicy;
          }
        }
        else
        {
          if (scaleType == ValueScaleType.Log)
          {
            return ExcelLogAxisScalePolicy._excelLogAxisScalePolicy;
          }
          else
          {
            if (scaleType == ValueScaleType.Time)
            {
              return TimeAxisScale._timeAxisScalePolicy;
            }
            else
            {
              return null;
            }
          }
        }
      }
    }
  }
}
