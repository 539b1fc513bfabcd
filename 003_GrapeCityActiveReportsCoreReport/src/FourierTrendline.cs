/*
 * Describes a Fourier trendline: its order, an optional period and a forecast setting. The type
 * name is fixed in the constructor, and the type setter ignores assignments, so the reported type
 * cannot be changed from outside. Order and period pass through validators before they are stored.
 * The constructor applies defaults before loading any supplied JSON.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class FourierTrendline : Trendline, IPolynomialTrend, TrendlineOption, ConditionOption, IChartOption
	{
		private int _order = 1;
    private int? _period = null;
    private IForecastOption _forecast = null;



    [ValueConverter(typeof(StringConverter),new object[]{true})]
    public override string type{get{return typeName;}set{}}
    [ValueConverter(typeof(NullableDoubleConverter),new object[]{true,1,true})]
    [Validator(typeof(IntValidator),new object[]{false,null,1,6,true})]
    public int order {
      get{return _order;}
			set {
				// The IntValidator is built with bounds 1 and 6, and its return value, not the raw
				// input, is what gets stored.
				value = new IntValidator(false, null, 1, 6, true).validate(value, TextResources.DecodeText("",63574), this);if(!(_order==value))_order=value;}}
    [ValueConverter(typeof(NullableDoubleConverter),new object[]{true,null,true})]
    [Validator(typeof(IntRangeValidator),new object[]{true})]
    public int? period {
      get{return _period;}
			set {
				// Comparing HasValue as well as the value means a switch between null and 0 is
				// treated as a change and stored.
				value = new IntRangeValidator(true, null, null, null,false).validate(value, TextResources.DecodeText("",62613), this);if(!(_period.GetValueOrDefault () == value.GetValueOrDefault () & _period.HasValue == value.HasValue))_period=value;}}

    [ValueConverter(typeof(ObjectConverter),new object[]{false,"_TrendlineForecastOption"})]
    public IForecastOption forecast{
      get{return _forecast;}
			set {
				// A null assignment is replaced by a new PeriodOptions, which keeps forecast
				// non-null after construction.
				if(!(_forecast==value)){if(value==null)value=new PeriodOptions();_forecast=value;}}
		}
    public FourierTrendline(System.Nullable<System.Text.Json.JsonElement> json=null,System.Nullable<bool> strict=null):base(null,strict)
		{

      // The type property only returns typeName, so this assignment is what fixes the reported
      // type.
      typeName=TextResources.DecodeText("",59221);
      _order=1;
			_period=null;
    _forecast=new PeriodOptions();
      if(json.HasValue)OptionHelper.LoadOptions<FourierTrendline>(this,json,strict);
		}
  }
}
