/*
 * Describes a power trendline that adds only forecast settings to the Trendline base. Its type
 * getter returns the typeName fixed in the constructor, and its setter ignores input. Assigning
 * null to forecast installs a new PeriodOptions. The constructor loads from JSON through
 * OptionHelper.LoadOptions when a JSON element is given.
 */
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class PowerTrendline : Trendline, AverageOption, TrendlineOption, ConditionOption, IChartOption
  {
    private IForecastOption _forecast;

    [ValueConverter(typeof(StringConverter), true)]
    public override string type
    {
      get
      {
        return typeName;
      }
      set
      {
      }
    }

    [ValueConverter(typeof(ObjectConverter), false, "_TrendlineForecastOption")]
    public IForecastOption forecast
    {
      get
      {
        return _forecast;
      }
      set
      {
        if (_forecast != value)
        {
          if (value == null)
          {
            value = new PeriodOptions();
          }
          _forecast = value;
        }
      }
    }

    public PowerTrendline(JsonElement? json = null, bool? strict = null) : base(null, strict)
    {
      typeName = TextResources.DecodeText("", 59563);
      _forecast = new PeriodOptions();
      if (json.HasValue)
      {
        OptionHelper.LoadOptions<PowerTrendline>(this, json, strict);
      }
    }
  }
}
