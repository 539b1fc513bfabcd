/*
 * Describes a regression trendline with an optional fixed intercept and a forecast setting. The
 * type name is set in the constructor, and the type setter discards values. The intercept is
 * validated before storage, and the forecast falls back to a new PeriodOptions when set to null.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class TrendlineSettings : Trendline, IRegressionTrendline, TrendlineOption, ConditionOption, IChartOption
	{
		private double? _intercept=null;
    private IForecastOption _forecast=null;

		[ValueConverter(typeof(StringConverter),new object[]{true})]
    public override string type{get{return typeName;}set{}}

    [ValueConverter(typeof(ObjectConverter),new object[]{false,"_TrendlineForecastOption"})]
    public IForecastOption forecast{
      get{return _forecast;}
			set {
				// Replacing null with a new PeriodOptions keeps forecast usable without null
				// checks after construction.
				if(!(_forecast==value)){if(value==null)value=new PeriodOptions();_forecast=value;}}
		}

    [ValueConverter(typeof(NullableDoubleConverter),new object[]{true})]
    [Validator(typeof(NullableDoubleValidator2),new object[]{true})]
    public double? intercept {
      get{return _intercept;}
			set {
				// A null intercept means none was given. Because HasValue is compared as well as
				// the value, setting 0.0 over null counts as a change and is stored.
				value = new NullableDoubleValidator2(true).validate(value, TextResources.DecodeText("",58308), this);if(!(_intercept.GetValueOrDefault () == value.GetValueOrDefault () & _intercept.HasValue == value.HasValue))_intercept=value;}}
    public TrendlineSettings(System.Nullable<System.Text.Json.JsonElement> json=null,System.Nullable<bool> strict=null):base(null,strict)
		{
      typeName=TextResources.DecodeText("",58589);
			_intercept=null;
    // Forecast starts as a PeriodOptions, so it is non-null before any JSON is loaded.
    _forecast=new PeriodOptions();
      if(json.HasValue)OptionHelper.LoadOptions<TrendlineSettings>(this,json,strict);
		}
  }
}
