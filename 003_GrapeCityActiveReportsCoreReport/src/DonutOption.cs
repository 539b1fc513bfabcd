/*
 * Holds a single numeric space setting for donut charts. It starts from the value
 * ChartDataLoader.GetDoubleValue returns and can be overwritten from JSON via
 * OptionHelper.LoadOptions.
 */
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class DonutOption : OptionBase, DonutOptions, IChartOption
  {
    private double _space;

    [ValueConverter(typeof(NullableDoubleConverter), true, 0)]
    public double space
    {
      get
      {
        return _space;
      }
      set
      {
        // Any double is stored as given, with no range check in this setter.
        if (_space != value)
        {
          _space = value;
        }
      }
    }

    public DonutOption(JsonElement? json = null, bool? strict = null) : base(null, strict)
    {
      _space = ChartDataLoader.GetDoubleValue(0);
      if (json.HasValue)
      {
        OptionHelper.LoadOptions<DonutOption>(this, json, strict);
      }
    }
  }
}
