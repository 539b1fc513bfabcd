/*
 * Builds the legend layer definition from a plugin config and hands it to a LegendViewFactory. If
 * the arguments already implement ILegendOptions they are used directly. Otherwise a LegendOptions
 * is built from the raw JSON option and the strict-mode flag. The shared defaultPlugin instance
 * carries the fixed name and type.
 */
using System.Text.Json;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

  internal class LegendLayerPlugin : ILegendLayerDefinitionBuilderHost, IInterfaceQuery, IPlugin
  {
    public static readonly LegendLayerPlugin defaultPlugin = new LegendLayerPlugin();

    private string _name;

    private string _type;

    private double _priority;

    public LegendLayerPlugin()
    {
      Name = "legend";
      Type = "layers";
      priority = ChartDataLoader.GetDoubleValue(36);
    }

    public ILegendLayerDefinition _buildLegendLayerDefinition(IPluginConfig config)
    {
      IChartOption arguments = config != null ? config.arguments : null;
      // Strict mode stays null when the arguments are missing or do not expose it, and is passed
      // on as null.
      bool? _strictMode = arguments is IStrictModeOption strictModeOption ? strictModeOption._strictMode : null;
      ILegendOptions _option;
      if (arguments is ILegendOptions legendOptions)
        _option = legendOptions;
      else
      {
        JsonElement? option;
        if (arguments != null)
          option = arguments.option();
        else
          option = null;
        _option = new LegendOptions(option, _strictMode);
      }
      return new LegendViewFactory(_option);
    }

    public string Name
    {
      get => _name;

      private set => _name = value;
    }

    public string Type
    {
      get => _type;

      private set => _type = value;
    }

    public double priority
    {
      get => _priority;

      private set => _priority = value;
    }

    /// <summary>
    /// Answers for both the "widget" and "interface-widget" names. Any other name returns null.
    /// </summary>
    public IInterfaceQuery queryInterface(string interfaceName) => !("widget" == interfaceName || "interface-widget" == interfaceName) ? null : this;
  }
}
