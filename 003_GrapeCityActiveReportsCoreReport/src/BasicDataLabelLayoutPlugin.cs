/*
 * Defines a data-label layout plugin whose builder accepts any plot view and wraps it in a
 * DataLabelListLayout. It identifies itself by a fixed name, the plugin type
 * "DataLabelLayoutPlugin" and a priority of 0.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class BasicDataLabelLayoutPlugin: IDataLabelLayoutBuilder, IInterfaceQuery, IPlugin
  {
    private string _name;
    private string _type;
    private double _priority;
    /// <summary>
    /// Shared instance; the only state it holds is the fixed name, type and priority, so one object
    /// can serve every request.
    /// </summary>
    public static readonly BasicDataLabelLayoutPlugin _defaultPlugin = new BasicDataLabelLayoutPlugin();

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

    public BasicDataLabelLayoutPlugin()
    {
      this.Name = "DataLabelStaggeredLayout";
      this.Type = "DataLabelLayoutPlugin";
      this.priority = 0.0;
    }

    /// <summary>
    /// Never returns null, so a registry lookup that stops at the first non-null layout stops here
    /// whenever this plugin is reached.
    /// </summary>
    public IDataLabelLayouter _buildDataLabelLayout(IPlotViewBase point)
    {
      return new DataLabelListLayout<IPlotViewBase>(point);
    }

    /// <summary>
    /// Matching is exact and case-sensitive: "DataLabelLayoutPlugin" returns this instance, while
    /// any other string, including a differently cased one, returns null.
    /// </summary>
    public IInterfaceQuery queryInterface(string name)
    {
      return !(name == "IComponentPluginQueryService") && !(name == "DataLabelLayoutPlugin") ? null : this;
    }
  }
}
