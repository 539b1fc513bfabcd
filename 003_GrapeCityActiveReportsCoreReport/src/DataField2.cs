/*
 * Holds the settings of one data field in a chart transform: the source field, its display label,
 * an optional aggregate, whether nulls are excluded, and a sort list. The constructor resets every
 * field to its default. Only when JSON is supplied does it then hand the object to
 * OptionHelper.LoadOptions, so values from JSON take precedence over those defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DataField2 : TransformOption, IDetailSortField, IFieldAggregate, IChartOption
	{
		private string _field = null;
    private string _label = null;
    private GrapeCity.DataVisualization.Options.Aggregate? _aggregate = null;
    private bool _excludeNulls = false;
    private List<ISortOrder> _sort = null;


    public override string type{get{return TextResources.DecodeText("",60334);}}

    [ValueConverter(typeof(StringConverter),new object[]{false})]
    public string field {
      get{return _field;}
			set {
				// Each setter assigns only when the value differs, and null is accepted, so a
				// field can be cleared by setting it to null.
				if(!(_field==value))_field=value;}}

    [ValueConverter(typeof(StringConverter),new object[]{false})]
    public string label {
      get{return _label;}
			set {
				if(!(_label==value))_label=value;}}

    [ValueConverter(typeof(NullableIntJsonConverter),new object[]{true,typeof(GrapeCity.DataVisualization.Options.Aggregate)})]
    public GrapeCity.DataVisualization.Options.Aggregate? aggregate {
      get{return _aggregate;}
			set {
				{var current=_aggregate;var next=value;if(!(current.GetValueOrDefault () == next.GetValueOrDefault () & current.HasValue == next.HasValue))_aggregate=value;}}}

    [ValueConverter(typeof(NullableBoolJsonConverter),new object[]{true,false})]
    public bool excludeNulls {
				get{return _excludeNulls;}
      set{if(!(_excludeNulls==value)){_excludeNulls=value;}}}

    [ValueConverter(typeof(OrderListConverter),new object[]{true})]
    public List<ISortOrder> sort {
      get{return _sort;}
			set {
				if(!(_sort==value))_sort=value;}}
    public DataField2(System.Nullable<System.Text.Json.JsonElement> json=null,System.Nullable<bool> strict=null):base(null,strict)
		{
      _field=null;
			_aggregate=null;
    _label=null;
    _excludeNulls=false;
    // Sort starts as an empty list rather than null, so callers can read it without a null check
    // unless null is later assigned through the setter.
    _sort=new List<ISortOrder>();
      // The strict flag goes both to the base constructor and to the loader.
      if(json.HasValue)OptionHelper.LoadOptions<DataField2>(this,json,strict);
		}
  }
}
