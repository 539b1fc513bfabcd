/*
 * Describes a cartesian moving trendline whose only stored option is a nullable period, while its
 * type is fixed. The constructor sets typeName to a resource text and clears period, then loads
 * from JSON through OptionHelper.LoadOptions when an element is given.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class CartesianTrendlineDefinition : Trendline, IMovingTrendline, TrendlineOption, ConditionOption, IChartOption
  {
    private System.Nullable<double> _period;
    [ValueConverterAttribute(typeof(StringConverter), new object[]{true})]
    public override string type
    {
      get
      {
        return typeName;
      }

      // Assignments are discarded; type always reports typeName, which the constructor sets.
      set
      {
      }
    }

    [ValueConverterAttribute(typeof(NullableDoubleConverter), new object[]{true, null, true})]
    [ValidatorAttribute(typeof(NullableDoubleValidator), new object[]{true, 2, null, false, true})]
    public System.Nullable<double> period
    {
      get
      {
        return _period;
      }

      set
      {
        // On every assignment a validator is built from ChartDataLoader.GetIntValue results
        // instead of from the ValidatorAttribute above, and the value returned by validate, not
        // the incoming one, is what gets stored.
        int required = ChartDataLoader.GetIntValue(1);
        System.Nullable<double> minimum = new System.Nullable<double>((double) ChartDataLoader.GetIntValue(3));
        System.Nullable<double> maximum = default(System.Nullable<double>);
        value = new NullableDoubleValidator(required != 0, minimum, maximum, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText(GrapeCity.ActiveReports.Core.SR.a, 57900), this);
        // Assigning an equal period, including null over null, leaves the field unchanged.
        if (_period != value)
        {
          _period = value;
        }
      }
    }

    /// <summary>
    /// The base gets no element, so JSON is loaded only once here, after typeName and the empty
    /// period are set.
    /// </summary>
    public CartesianTrendlineDefinition(System.Nullable<System.Text.Json.JsonElement> element = default, System.Nullable<bool> strict = default) : base(default(System.Nullable<System.Text.Json.JsonElement>), strict)
    {
      typeName = TextResources.DecodeText(GrapeCity.ActiveReports.Core.SR.a, 57450);
      _period = default(System.Nullable<double>);
      if (element.HasValue)
      {
        OptionHelper.LoadOptions<CartesianTrendlineDefinition>(this, element, strict);
      }
    }
  }
}
