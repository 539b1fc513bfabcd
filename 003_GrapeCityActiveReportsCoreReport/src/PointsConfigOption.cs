/*
 * Holds the axis list for a points configuration. The list starts empty and can be filled from
 * JSON by OptionHelper.LoadOptions.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class PointsConfigOption : OptionBase, IPointsConfigOption, IChartOption
  {
    private List<IAxis2> _axes;

    [ValueConverter(typeof(ItemListJsonConverter), false, "_AxisOption")]
    public List<IAxis2> axes
    {
      get
      {
        return _axes;
      }
      set
      {
        // A null assignment discards the current axes and installs a new empty list. This differs
        // from the list setters in PlotEncodings, which keep the old list when given null.
        if (value == null)
        {
          _axes = new List<IAxis2>();
          return;
        }
        if (_axes == null || _axes != value)
        {
          _axes = value;
        }
      }
    }

    public PointsConfigOption(JsonElement? json = null, bool? strict = null) : base(null, strict)
    {
      _axes = new List<IAxis2>();
      if (json.HasValue)
      {
        OptionHelper.LoadOptions<PointsConfigOption>(this, json, strict);
      }
    }
  }
}
