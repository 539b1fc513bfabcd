/*
 * Registry of plot definition factories drawn from plugins: a lazily created shared instance, a
 * filter that keeps plugins implementing IPlotDefinitionFactory, and a lookup that asks each
 * resolved factory in turn and returns the first plot definition built.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class PlotDefinitionBuilders : PluginRegistryBase<IPlotDefinitionFactory>
  {
    private static PlotDefinitionBuilders instance;
    public const string _pluginType = "Plot";

    /// <summary>
    /// Synchronized, so concurrent first calls create only one instance; it starts with no builders
    /// and an empty plugin type.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public static PlotDefinitionBuilders _buildInPlotDefinitionBuilders()
    {
      if (PlotDefinitionBuilders.instance == null)
        PlotDefinitionBuilders.instance = new PlotDefinitionBuilders(new List<IPlotDefinitionFactory>(), "");
      return PlotDefinitionBuilders.instance;
    }

    public PlotDefinitionBuilders(List<IPlotDefinitionFactory> builders, string pluginType) : base(builders, pluginType)
    {
    }

    protected override IPlotDefinitionFactory CreateItem(IPlugin plugin)
    {
      if (plugin is IPlotDefinitionFactory)
        return plugin as IPlotDefinitionFactory;
      return null;
    }

    /// <summary>
    /// Factories are tried in the order Resolve returns them; the first non-null result wins, and
    /// null comes back when none builds one. Each attempt gets a fresh holder over the same
    /// coordinate system list.
    /// </summary>
    public IPlotDefinition2 _plotDefinition(IPlotAreaDefinition plotArea, PlotOption2 option, List<ICoordinateSystemDefinition> coordinateSystems, List<IPluginConfig> plugins, PluginCollection pluginCollection = null)
    {
      using (List<PluginEntry<IPlotDefinitionFactory>>.Enumerator enumerator = this.Resolve(plugins, pluginCollection).GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          IPlotDefinition2 definition = enumerator.Current.item._buildPlotDefinition(plotArea, option, new CoordinateSystemHolder(coordinateSystems));
          if (definition != null)
            return definition;
        }
      }
      return null;
    }
  }
}
