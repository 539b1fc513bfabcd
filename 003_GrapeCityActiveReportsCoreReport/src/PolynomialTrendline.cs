/*
 * Describes a polynomial trendline, adding an order, an optional intercept and forecast settings
 * to the shared Trendline base. The reported type is fixed by a resource text stored in typeName
 * by the constructor, and the type setter discards its input. The constructor sets defaults, then
 * loads from JSON via OptionHelper.LoadOptions when given.
 */
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class PolynomialTrendline : Trendline, ICartesianOverlay, TrendlineOption, ConditionOption, IChartOption
  {
    private double _order;
    private double? _intercept;
    private IForecastOption _forecast;

    [ValueConverter(typeof(StringConverter), true)]
    public override string type
    {
      get
      {
        return typeName;
      }
      // Any assigned value is dropped, so the getter keeps returning the typeName set in the
      // constructor.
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
        // A null assignment installs a new PeriodOptions, so forecast stays non-null.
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

    [ValueConverter(typeof(NullableDoubleConverter), true)]
    public double? intercept
    {
      get
      {
        return _intercept;
      }
      set
      {
        // Null is a valid intercept and is also what the constructor sets.
        if (_intercept != value)
        {
          _intercept = value;
        }
      }
    }

    [ValueConverter(typeof(NullableDoubleConverter), true, 2, true)]
    [Validator(typeof(DoubleValidator), false, 2, 6, true, true)]
    public double order
    {
      get
      {
        return _order;
      }
      set
      {
        // Every assignment passes through a DoubleValidator built from ChartDataLoader values,
        // with this instance passed as context. The field receives whatever validate returns, not
        // the raw input.
        value = new DoubleValidator(ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(3), ChartDataLoader.GetIntValue(20), ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(1) != 0)
          .validate(value, TextResources.DecodeText("", 59378), this);
        if (_order != value)
        {
          _order = value;
        }
      }
    }

    public PolynomialTrendline(JsonElement? json = null, bool? strict = null) : base(null, strict)
    {
      typeName = TextResources.DecodeText("", 57543);
      _order = ChartDataLoader.GetDoubleValue(16);
      _intercept = null;
      _forecast = new PeriodOptions();
      if (json.HasValue)
      {
        OptionHelper.LoadOptions<PolynomialTrendline>(this, json, strict);
      }
    }
  }
}
