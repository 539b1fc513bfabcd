/*
 * Holds the layout and style settings of a chart title or footer: text, width, height and maximum
 * height, padding, alignment, background style and text style. Dimension setters run each value
 * through a validator and store the validator's result. Style and text style start as new objects,
 * and a null assignment to either is replaced by a new default instance; the other reference
 * fields may stay null. The constructor sets defaults, including center and middle alignment,
 * before loading any JSON.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class TitleOptions : OptionBase, IFooter, IChartOption
	{
		private string _title = null;
    private Dimension _height = null;
    private Dimension _maxHeight = null;
    private PaddingOption3 _padding = null;
    private HAlign _hAlign = HAlign.Center;
    private VAlign _vAlign = VAlign.Middle;
    private BackgroundStyle _style = null;
    private TextStyle _textStyle = null;
    private Dimension _width = null;

    [Validator(typeof(ValueOptionValidator2),new object[]{false})]
    [ValueConverter(typeof(ValueOptionJsonConverter),new object[]{false,0,1,true,false})]
    public Dimension width {
			get{return _width;}
			set {
				// Width uses ValueOptionValidator2 with no range, unlike height and maxHeight,
				// which use RangeValueValidator with bounds 0 and 1.
				value = new ValueOptionValidator2(false).validate(value, TextResources.DecodeText("",61339), this);if(!(_width==value))_width=value;}}
    [ValueConverter(typeof(StringConverter),new object[]{true})]
    public string title {
      get{return _title;}
			set {
				if(!(_title==value))_title=value;}}
    [Validator(typeof(RangeValueValidator),new object[]{false,0,1})]
    [ValueConverter(typeof(ValueOptionTypedJsonConverter),new object[]{false,0,1,true,false})]
    public Dimension height {
			get{return _height;}
			set {
				// The bounds 0 and 1 appear both in the attribute and in this validator call, so
				// changing the range means editing both places.
				value = new RangeValueValidator(false,0,1,false,false,false).validate(value, TextResources.DecodeText("",58014), this);if(!(_height==value))_height=value;}}
    [Validator(typeof(RangeValueValidator),new object[]{false,0,1})]
    [ValueConverter(typeof(ValueOptionTypedJsonConverter),new object[]{false,0,1,true,false})]
    public Dimension maxHeight {
			get{return _maxHeight;}
			set {
				// Uses the same validator configuration as height, so the two limits are checked
				// alike.
				value = new RangeValueValidator(false,0,1,false,false,false).validate(value, TextResources.DecodeText("",57774), this);if(!(_maxHeight==value))_maxHeight=value;}}

    [ValueConverter(typeof(BoxSpacingConverter),new object[]{false})]
    public PaddingOption3 padding {
      get{return _padding;}
			set {
				if(!(_padding==value))_padding=value;}}

    /// <summary>
    /// The default handed to the converter, HAlign.Center, matches the field's initial value.
    /// </summary>
    [ValueConverter(typeof(NullableIntJsonConverter),new object[]{true,typeof(HAlign),HAlign.Center})]
    public GrapeCity.DataVisualization.Options.HAlign hAlign {
      get{return _hAlign;}
      set{if(!(_hAlign==value)){_hAlign=value;}}}

    /// <summary>
    /// VAlign.Middle here likewise matches the field's initial value.
    /// </summary>
    [ValueConverter(typeof(NullableIntJsonConverter),new object[]{true,typeof(VAlign),VAlign.Middle})]
    public GrapeCity.DataVisualization.Options.VAlign vAlign {
      get{return _vAlign;}
      set{if(!(_vAlign==value)){_vAlign=value;}}}

    [ValueConverter(typeof(ObjectConverter),new object[]{true,"_StyleOption",false,false,GrapeCity.DataVisualization.Chart.ErrorCode.StyleRequired})]
    public BackgroundStyle style{
      get{return _style;}
			set {
				// A null style becomes a new StyleOption, so style stays non-null after
				// construction.
				if(!(_style==value)){if(value==null)value=new StyleOption();_style=value;}}
		}

    [ValueConverter(typeof(ObjectConverter),new object[]{false,"_TextStyleOption"})]
    public TextStyle textStyle{
      get{return _textStyle;}
			set {
				// Text style follows the same rule, with TextStyleOptions as the replacement for
				// null.
				if(!(_textStyle==value)){if(value==null)value=new TextStyleOptions();_textStyle=value;}}
		}
    public TitleOptions(System.Nullable<System.Text.Json.JsonElement> json=null,System.Nullable<bool> strict=null):base(null,strict)
		{
      _title=null;
			_height=null;
			_maxHeight=null;
			_padding=null;
    _hAlign=HAlign.Center;
    _vAlign=VAlign.Middle;
    // Only the two style objects are created here; dimensions and padding stay null until they are
    // set or loaded.
    _style=new StyleOption();
    _textStyle=new TextStyleOptions();
    _width=null;
      if(json.HasValue)OptionHelper.LoadOptions<TitleOptions>(this,json,strict);
		}
  }
}
