/*
 * Describes a moving-average trendline with one optional, validated period. Its type comes from
 * the name set in the constructor, and the type setter discards any value.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class MovingAverageSettings : Trendline, CumulativeAverageOption, TrendlineOption, ConditionOption, IChartOption
	{
		private int? _period;

		[ValueConverter(typeof(StringConverter),new object[]{true})]
    public override string type{get{return typeName;}set{}}

    [ValueConverter(typeof(NullableDoubleConverter),new object[]{true,null,true})]
    [Validator(typeof(IntRangeValidator),new object[]{true})]
    public int? period {
      get{return _period;}
			set {
				// The validator's result replaces the input. Null versus 0 counts as a change
				// because HasValue is compared too.
				value = new IntRangeValidator(true, null, null, null,false).validate(value, TextResources.DecodeText("",59813), this);if(!(_period.GetValueOrDefault () == value.GetValueOrDefault () & _period.HasValue == value.HasValue))_period=value;}}
    public MovingAverageSettings(System.Nullable<System.Text.Json.JsonElement> json=null,System.Nullable<bool> strict=null):base(null,strict)
		{
      typeName=TextResources.DecodeText("",59081);
			_period=null;
      // The period is reset to null first, so a JSON load that omits it leaves no period.
      if(json.HasValue)OptionHelper.LoadOptions<MovingAverageSettings>(this,json,strict);
		}
  }
}
