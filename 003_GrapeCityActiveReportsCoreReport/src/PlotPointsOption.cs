/*
 * Holds a list of plot definitions together with one points configuration. The constructor starts
 * with an empty plot list and a new PointsConfigOption. When given a JSON element, it then loads
 * values through OptionHelper.LoadOptions. Both setters turn null into a new empty list or a new
 * PointsConfigOption, so neither property reads as null after a set.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class PlotPointsOption : OptionBase, IPlotPointsOption, IChartOption
  {
    private List<PlotOption2> _plots;
    private IPointsConfigOption _config;

    [ValueConverter(typeof(ItemListJsonConverter), false, "_PlotOption")]
    public List<PlotOption2> plots
    {
      get
      {
        return _plots;
      }
      set
      {
        // Comparison is by reference. Assigning null where a list exists replaces it with a new
        // empty list, so any plots it held are dropped.
        if (_plots != value)
        {
          if (value == null)
          {
            value = new List<PlotOption2>();
          }
          _plots = value;
        }
      }
    }

    [ValueConverter(typeof(ObjectConverter), false, "_PlotPointsConfigOption")]
    public IPointsConfigOption config
    {
      get
      {
        return _config;
      }
      set
      {
        if (_config != value)
        {
          if (value == null)
          {
            value = new PointsConfigOption();
          }
          _config = value;
        }
      }
    }

    public PlotPointsOption(JsonElement? json = null, bool? strict = null) : base(null, strict)
    {
      _plots = new List<PlotOption2>();
      _config = new PointsConfigOption();
      if (json.HasValue)
      {
        OptionHelper.LoadOptions<PlotPointsOption>(this, json, strict);
      }
    }
  }
}
