/*
 * Builds the key that groups bar series into clusters. The key joins, with colons, the plot option
 * name, the value identifier, the value's index and, in some cases, a mirror dimension key, the
 * detail's type and the detail text. Identity, type and priority are set once in the constructor
 * and cannot change afterwards.
 */
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class ClusterKeyPlugin : IClusterKeyBuilder, IInterfaceQuery, IPlugin
  {
    private string _name;

    private string _type;

    private double _priority;

    public ClusterKeyPlugin()
    {
      Name = "cluster-series-id";
      Type = "plugins";
      priority = 0.0;
    }

    public string _buildClusterKey(IBarSeriesView seriesView, ICartesianSeriesDataModel seriesModel, AxisMode axisMode)
    {
      // The position of this series' value definition within the plot's value definitions, so that
      // two series with the same identifier at different positions still get different keys.
      double valueIndex = ArrayExtensions.indexOf<IValueEncoding>(seriesView._getCartesianPlotDefinition()._valueDefinitions(), seriesModel._valueDefinition());
      // For plot option "p", identifier "v" and index 1.0, the key so far is "p:v:1".
      string key = seriesView._getDefinition()._plotOption.name + ":" + seriesModel._valueDefinition()._getIdentifier() + ":" + valueIndex.ToString();
      ICartesianGroupDataModel group = seriesModel._group();
      IMirrorGroupDataModel mirrorGroup = group as IMirrorGroupDataModel;
      // The mirror dimension key is added only for a non-cartesian axis mode with swapped axes and
      // a mirror group. A null key adds an empty segment.
      if (axisMode != AxisMode.Cartesian && seriesView._isSwapedAxes() && mirrorGroup != null)
        key = key + ":" + (mirrorGroup._mirrorDimension()._key() != null ? mirrorGroup._mirrorDimension()._key().toString() : "");
      // Series without a detail value, or whose detail definition is not a DetailDefinition, get
      // no cluster key at all.
      if (seriesModel._detailValue() == null || !(seriesModel._detailValue()._definition() is DetailDefinition))
        return null;
      return key + ":" + DoubleHelper.TypeOf(seriesModel._detail()) + ":" + (seriesModel._detail() != null ? seriesModel._detail().toString() : "");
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

    public IInterfaceQuery queryInterface(string interfaceName)
    {
      return !("graphic" == interfaceName) ? null : this;
    }
  }
}
