/*
 * Pairs a type string with a value string as a chart format option. Both start as null and are
 * filled from JSON only when the constructor receives it.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class TypedValue : OptionBase, IFormat, IChartOption
	{
		private string _type;
    private string _value;

    [ValueConverter(typeof(StringConverter),new object[]{true})]
    public string type {
      get{return _type;}
			set {
				// When the current type is null, the assignment always happens; otherwise it
				// happens only when the value differs. Either way, the field ends up equal to the
				// input.
				if(_type==null || _type!=value)_type=value;
				}
				}
    [ValueConverter(typeof(StringConverter),new object[]{true})]
    public string value {
      get{return _value;}
			set {
				// Here the check is on the incoming value: null is always assigned, and other
				// values only when they differ.
				if(value==null || value!=_value)_value=value;
				}
				}
    public TypedValue(System.Nullable<System.Text.Json.JsonElement> json=null,System.Nullable<bool> strict=null):base(null,strict)
		{
      _type=null;
			_value=null;
      if(json.HasValue)OptionHelper.LoadOptions<TypedValue>(this,json,strict);
		}
  }
}
