/*
 * Keeps one lazily created registry of data-label layout builders. For a plot view, it asks each
 * builder in the order Resolve yields them for a layouter.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class DataLabelLayoutRegistry: PluginRegistryBase<IDataLabelLayoutBuilder>
  {
    public const string _pluginType = "DataLabelLayoutPlugin";
    private static DataLabelLayoutRegistry _singleton = null;

    /// <summary>
    /// Synchronized makes the null check and the creation one atomic step, so concurrent first
    /// calls get the same instance.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public static DataLabelLayoutRegistry _builders()
    {
      if (DataLabelLayoutRegistry._singleton == null)
        DataLabelLayoutRegistry._singleton = new DataLabelLayoutRegistry(new List<IDataLabelLayoutBuilder>(), _pluginType);
      return DataLabelLayoutRegistry._singleton;
    }

    public DataLabelLayoutRegistry(List<IDataLabelLayoutBuilder> builders, string type)
      : base(builders, type)
    {
    }

    /// <summary>
    /// Plugins that do not implement IDataLabelLayoutBuilder map to null.
    /// </summary>
    protected override IDataLabelLayoutBuilder CreateItem(IPlugin plugin)
    {
      if (plugin is IDataLabelLayoutBuilder)
        return plugin as IDataLabelLayoutBuilder;
      return null;
    }

    /// <summary>
    /// Returns the first non-null layouter. If every resolved builder declines, or nothing
    /// resolves, the result is null.
    /// </summary>
    public IDataLabelLayouter _nativeDataLabelLayout(IPlotViewBase point, List<IPluginConfig> application, PluginCollection embedded = null)
    {
      foreach (PluginEntry<IDataLabelLayoutBuilder> querySpecificFeaturePlugin in this.Resolve(application, embedded))
      {
        IDataLabelLayouter layout = querySpecificFeaturePlugin.item._buildDataLabelLayout(point);
        if (layout != null)
          return layout;
      }
      return null;
    }
  }
}
