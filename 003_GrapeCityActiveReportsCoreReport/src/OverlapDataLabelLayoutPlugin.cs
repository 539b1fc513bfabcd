/*
 * Defines a pie-specific data-label layout plugin named "DataLabelArrowLayout", with priority 1.
 * It builds a PieLabelLayout only for suitable bar series and declines every other plot view by
 * returning null, which leaves the choice to other registered builders.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class OverlapDataLabelLayoutPlugin: IDataLabelLayoutBuilder, IInterfaceQuery, IPlugin
  {
    private string _name;
    private string _type;
    private double _priority;
    public static readonly OverlapDataLabelLayoutPlugin _defaultPlugin = new OverlapDataLabelLayoutPlugin();

    public string Name
    {
      get
      {
        return this._name;
      }
      private set
      {
        this._name = value;
      }
    }

    public string Type
    {
      get
      {
        return this._type;
      }
      private set
      {
        this._type = value;
      }
    }

    public double priority
    {
      get
      {
        return this._priority;
      }
      private set
      {
        this._priority = value;
      }
    }

    public OverlapDataLabelLayoutPlugin()
    {
      this.Name = "DataLabelArrowLayout";
      this.Type = "DataLabelLayoutPlugin";
      this.priority = 1.0;
    }

    /// <summary>
    /// Every condition must hold: the view is a Cartesian plot and a bar series, the axis mode is
    /// polygonal or radial, _isPie() is true, and overlappingLabels is auto. Example: a radial pie
    /// whose overlappingLabels is anything but auto gets null, so the registry moves on to its next
    /// builder.
    /// </summary>
    public IDataLabelLayouter _buildDataLabelLayout(IPlotViewBase point)
    {
      if (point is ICartesianPlotView && point is IBarSeriesView)
      {
        var pView = point as IBarSeriesView;
        AxisMode axisMode = pView._getCartesianPlotDefinition()._getAxisMode();
        if ((axisMode == AxisMode.polygonal || axisMode == AxisMode.radial) && pView._isPie() && pView._dataPointDataLabelOption().overlappingLabels == OverlappingLabels.auto)
          return new PieLabelLayout<IBarSeriesView>(pView);
      }
      return null;
    }

    public IInterfaceQuery queryInterface(string name)
    {
      // Same exact, case-sensitive check as in the basic plugin: only
      // "IComponentPluginQueryService" and "DataLabelLayoutPlugin" return this instance.
      return !(name == "IComponentPluginQueryService") && !(name == "DataLabelLayoutPlugin") ? null : this;
    }
  }
}
