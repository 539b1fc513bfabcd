/*
 * Registers the waterfall connector overlay under the "cartesian" and "waterfall" interface names.
 * It builds an overlay definition only when connector lines are asked for. The shared
 * defaultPlugin carries its fixed identity.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class WaterfallOverlayPlugin : WaterfallPluginBase, IPlugin, IInterfaceQuery
  {
    public static readonly WaterfallOverlayPlugin defaultPlugin = new WaterfallOverlayPlugin();

    private string _name;

    private string _type;

    private double _priority;

    public WaterfallOverlayPlugin()
    {
      Name = "waterfall-overlay";
      Type = "layers";
      priority = ChartDataLoader.GetDoubleValue(36);
    }

    /// <summary>
    /// No overlay (null) is built unless the plot is a waterfall plot and connector lines are
    /// enabled. Otherwise the connector option is built from the bar's waterfall settings.
    /// </summary>
    public override IOverlayDefinition _buildWaterfallOverlayDefinition(IPlotDefinition2 plotDefinition) => !(plotDefinition is IWaterfallPlotDefinition) || !plotDefinition._plotConfigOption.bar.waterfall.connectorLines ? null : new WaterfallOverlayView(plotDefinition, CreateConnectorOption(plotDefinition._plotConfigOption.bar.waterfall));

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

    public override IInterfaceQuery queryInterface(string interfaceName) => !("cartesian" == interfaceName || "waterfall" == interfaceName) ? null : this;
  }
}
