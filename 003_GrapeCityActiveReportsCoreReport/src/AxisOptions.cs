/*
 * Holds the option set for one chart axis, with each public property backed by a private field.
 * The constructor first gives every field a starting value. Only when a JSON element is supplied
 * does it then hand the object to OptionHelper.LoadOptions, so loaded values replace those
 * starting values. The setters share one pattern. Some first pass the value through a validator
 * and keep what it returns. Each then returns early when the new value equals the stored one,
 * using == for enums, numbers, bools and strings and reference identity for objects and lists.
 * Several setters swap null for a fresh default object, so those getters stay non-null after any
 * assignment.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.ComponentModel;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    #region ドメインスキーマ定義
    /// <summary>
    /// Axis option object implementing IAxis2 and PluginArguments on top of OptionBase. The
    /// ValueConverter and Validator attributes on each property name the converter and validator
    /// types and their arguments, while each setter builds its own validator instance on every
    /// call.
    /// </summary>
    internal class AxisOptions : OptionBase, IAxis2, PluginArguments
    {
        #region constructors

        /// <summary>
        /// Both parameters are optional. With no element the result is an axis holding only the
        /// starting values below, and strictMode is passed unchanged to both the base constructor
        /// and LoadOptions. The base receives default in place of the element, so the JSON is read
        /// here, once, after every field has been set.
        /// </summary>
        public AxisOptions(JsonElement? element = null
            , bool? strictMode = default
        )
            : base(default, strictMode)
        {
            // _type is a non-nullable enum, so a new axis is an X axis until loading or a caller
            // changes it; _groupGrid further down is the only other field here with a non-null
            // enum start, TickMark.Outside.
            this._type = GrapeCity.DataVisualization.Options.AxisType.X; 
			// Lists and style objects are created here rather than left null, so getters such as
			// plots, style, majorUnit or labelAngle return a usable object on a fresh axis, while
			// _scale, _tooltip and _labelTemplate start null.
			this._plots = new List<string>();
			this._title = default; 
			this._position = default; 
			this._overlappingLabels = default; 
			this._labels = default; 
			this._max = default; 
			this._min = default; 
			this._format = new TypedValue(); 
			this._scale = default; 
			this._percentage = default; 
			this._axisLine = default; 
			this._style = new StyleOption(); 
			this._textStyle = new TextStyleOptions(); 
			this._hoverStyle = new TextStyleOptions(); 
			this._labelStyle = new LabelStyleOption(); 
			this._titleStyle = new LabelStyleOption(); 
			this._majorUnit = new DateValueSettings(); 
			this._minorUnit = new DateValueSettings(); 
			// Nullable settings start null, which stays distinct from any real value. The
			// ValueConverter attributes carry values such as Outside for majorTicks, 4d for
			// majorTickSize and 2d for minorTickSize, but this constructor does not copy them in,
			// so these fields read null until set.
			this._dateMode = default; 
			this._majorTicks = default; 
			this._minorTicks = default; 
			this._majorTickSize = default; 
			this._minorTickSize = default; 
			this._majorTickStyle = new StyleOption(); 
			this._minorTickStyle = new StyleOption(); 
			// The two grid flags are plain bools starting at false, unlike the nullable reversed
			// or useActualMax, so they cannot report an unset state.
			this._majorGrid = false; 
			this._minorGrid = false; 
			this._majorGridStyle = new StyleOption(); 
			this._minorGridStyle = new StyleOption(); 
			this._lineStyle = new StyleOption(); 
			this._origin = default; 
			this._reversed = default; 
			this._labelAngle = new List<double?>(); 
			this._logBase = default; 
			this._labelAlignment = default; 
			this._width = default; 
			this._height = default; 
			this._maxHeight = default; 
			this._maxWidth = default; 
			this._viewSize = default; 
			this._scrollbarVisible = default; 
			this._groupGrid = GrapeCity.DataVisualization.Options.TickMark.Outside; 
			this._groupGridStyle = new StyleOption(); 
			this._useActualMax = default; 
			this._useActualMin = default; 
			this._rules = new List<OverlayRule>(); 
			this._unitLabel = new DataLabel2(); 
			this._plugins = new List<IPluginConfig>(); 
			// axisPadding is a non-nullable double starting at 0, the same 0 that appears on its
			// converter attribute.
			this._axisPadding = 0; 
			this._tooltip = default; 
			this._trackers = new List<ITracker>(); 
			this._labelTemplate = default; 
			// _name starts null rather than empty; the name setter explains how it can remain
			// null.
			this._name = default; 
			// Loading comes last so that values read from the element overwrite the starting
			// values above; placed before them, those assignments would wipe out whatever was
			// loaded. Without an element nothing is loaded.
			if (element.HasValue)
				OptionHelper.LoadOptions(this, element, strictMode); 
        }
        #endregion
        
        #region properties
        /// <summary>Get or set 'type'</summary>
        [ValueConverter(typeof(NullableIntJsonConverter), true, typeof(GrapeCity.DataVisualization.Options.AxisType), GrapeCity.DataVisualization.Options.AxisType.X)]
        public GrapeCity.DataVisualization.Options.AxisType type
        {
            get {
				return this._type; 
			}
            set { 
				// AxisType is an enum, so this compares values and assigning the current type does
				// nothing.
				if (this._type == value)
					return; 
				this._type = value; }
        }
        /// <summary>Get or set 'plots'</summary>
        [ValueConverter(typeof(StringListConverter2), true)]
		[Validator(typeof(StringListTrimValidator), false)]
        public List<string> plots
        {
            get {
				return this._plots; 
			}
            set { 
				// Validation runs before the reference check, so what gets compared and stored is
				// whatever validate returns. The string argument is the property path handed to
				// the validator, and the same pattern recurs in every validated setter below.
				value = new StringListTrimValidator(false).validate(value, "charts.chart.axes<Axis>.plots<string[]>", this); 
				// Reference comparison: assigning the same list instance returns early even if its
				// contents were changed meanwhile, while a different list with equal contents is
				// still stored.
				if (Object.ReferenceEquals(this._plots, value))
					return; 
				this._plots = value; }
        }
        /// <summary>Get or set 'tooltip'</summary>
        [ValueConverter(typeof(ScopedItemConverter), true)]
        public TooltipOption tooltip
        {
            get {
				return this._tooltip; 
			}
            set { 
				// The early return happens before the scope check, so reassigning the tooltip
				// already stored never touches its scope.
				if (Object.ReferenceEquals(this._tooltip, value))
					return; 
				// A non-null tooltip whose scope is default gets scope "axis" before it is stored.
				// This writes into the caller's object, so other holders of that object see the
				// change. For example, a new TooltipOption with no scope is stored with scope
				// "axis", one already scoped "series" keeps "series", and null is stored as null.
				// No other setter in this class writes into the assigned object.
				if (value != null && value.scope == default)
					value.scope = "axis"; 
				this._tooltip = value; }
        }
        /// <summary>Get or set 'trackers'</summary>
        [ValueConverter(typeof(TrackerListConverter), true)]
        public List<ITracker> trackers
        {
            get {
				return this._trackers; 
			}
            set { 
				if (Object.ReferenceEquals(this._trackers, value))
					return; 
				this._trackers = value; }
        }
        /// <summary>Get or set 'title'</summary>
        [ValueConverter(typeof(StringConverter), true)]
        public string title
        {
            get {
				
				return this._title; 
			}
            set { 
				// Strings compare by value with ==; unlike name, a null title is stored as null.
				if (this._title == value)
					return; 
				this._title = value; }
        }
        /// <summary>Get or set 'position'</summary>
        [ValueConverter(typeof(NullableIntJsonConverter), true, typeof(GrapeCity.DataVisualization.Options.AxisPosition), GrapeCity.DataVisualization.Options.AxisPosition.Near)]
        public GrapeCity.DataVisualization.Options.AxisPosition? position
        {
            get {
				
				return this._position; 
			}
            set { 
				// Lifted nullable comparison: null equals null, so clearing an already cleared
				// position returns early, while any change between null and an AxisPosition value
				// is stored.
				if (this._position == value)
					return; 
				this._position = value; }
        }
        /// <summary>Get or set 'overlappingLabels'</summary>
        [ValueConverter(typeof(NullableIntJsonConverter), true, typeof(GrapeCity.DataVisualization.Options.OverlappingLabels), GrapeCity.DataVisualization.Options.OverlappingLabels.Auto)]
        public GrapeCity.DataVisualization.Options.OverlappingLabels? overlappingLabels
        {
            get {
				
				return this._overlappingLabels; 
			}
            set { 
				if (this._overlappingLabels == value)
					return; 
				this._overlappingLabels = value; }
        }
        /// <summary>Get or set 'labels'</summary>
        [ValueConverter(typeof(NullableIntFallbackJsonConverter), true, typeof(GrapeCity.DataVisualization.Options.AxisPosition))]
        public GrapeCity.DataVisualization.Options.AxisPosition? labels
        {
            get {
				
				return this._labels; 
			}
            set { 
				if (this._labels == value)
					return; 
				this._labels = value; }
        }
        /// <summary>Get or set 'max'</summary>
        [ValueConverter(typeof(ValueOptionConverter), false)]
		[Validator(typeof(MinMaxValueValidator), true)]
        public Dimension max
        {
            get {
				return this._max; 
			}
            set { 
				// max uses MinMaxValueValidator(true, true) and min uses (true, false); in both,
				// the validated Dimension is what gets compared by reference and stored.
				value = new MinMaxValueValidator(true, true).validate(value, "charts.chart.axes<Axis>.max<Dimension>", this); 
				if (Object.ReferenceEquals(this._max, value))
					return; 
				this._max = value; }
        }
        /// <summary>Get or set 'min'</summary>
        [ValueConverter(typeof(ValueOptionConverter), false)]
		[Validator(typeof(MinMaxValueValidator), true, false)]
        public Dimension min
        {
            get {
				return this._min; 
			}
            set { 
				value = new MinMaxValueValidator(true, false).validate(value, "charts.chart.axes<Axis>.min<Dimension>", this); 
				if (Object.ReferenceEquals(this._min, value))
					return; 
				this._min = value; }
        }
        /// <summary>Get or set 'format'</summary>
        [ValueConverter(typeof(TextValueJsonConverter), false)]
        public IFormat format
        {
            get {
				return this._format; 
			}
            set { 
				// There is no null replacement here: format starts as a TypedValue but reads null
				// after null is assigned.
				if (Object.ReferenceEquals(this._format, value))
					return; 
				this._format = value; }
        }
        /// <summary>Get or set 'scale'</summary>
        [ValueConverter(typeof(ObjectConverter), false, "_ValueScaleOption")]
        public IScaleOption scale
        {
            get {
				return this._scale; 
			}
            set { 
				// scale starts null and accepts null, so readers of this property must handle a
				// missing scale.
				if (Object.ReferenceEquals(this._scale, value))
					return; 
				this._scale = value; }
        }
        /// <summary>Get or set 'percentage'</summary>
        [ValueConverter(typeof(NullableBoolJsonConverter), true)]
        public bool? percentage
        {
            get {
				
				return this._percentage; 
			}
            set { 
				if (this._percentage == value)
					return; 
				this._percentage = value; }
        }
        /// <summary>Get or set 'axisLine'</summary>
        [ValueConverter(typeof(NullableBoolJsonConverter), true, true)]
        public bool? axisLine
        {
            get {
				
				return this._axisLine; 
			}
            set { 
				// Starts null although its converter attribute carries true; scrollbarVisible
				// follows the same pattern.
				if (this._axisLine == value)
					return; 
				this._axisLine = value; }
        }
        /// <summary>Get or set 'style'</summary>
        [ValueConverter(typeof(ObjectConverter), true, "_StyleOption", false, false, GrapeCity.DataVisualization.Chart.ErrorCode.StyleRequired)]
        public BackgroundStyle style
        {
            get {
				return this._style; 
			}
            set { 
				if (Object.ReferenceEquals(this._style, value))
					return; 
				// The stored style is non-null after construction, so assigning null passes the
				// reference check and resets style to a brand-new default StyleOption rather than
				// keeping the old one. Were the field ever null, assigning null would return early
				// instead. The other style, text, label, unit and tick setters below repeat this
				// rule, each with its own type.
				if (value == default)
					value = new StyleOption();
				this._style = value; }
        }
        /// <summary>Get or set 'textStyle'</summary>
        [ValueConverter(typeof(ObjectConverter), false, "_TextStyleOption")]
        public TextStyle textStyle
        {
            get {
				return this._textStyle; 
			}
            set { 
				if (Object.ReferenceEquals(this._textStyle, value))
					return; 
				// Null becomes a new TextStyleOptions. hoverStyle below follows the same rule but
				// has its own separate instance, so changing one never alters the other.
				if (value == default)
					value = new TextStyleOptions();
				this._textStyle = value; }
        }
        /// <summary>Get or set 'hoverStyle'</summary>
        [ValueConverter(typeof(ObjectConverter), false, "_TextStyleOption")]
        public TextStyle hoverStyle
        {
            get {
				return this._hoverStyle; 
			}
            set { 
				if (Object.ReferenceEquals(this._hoverStyle, value))
					return; 
				if (value == default)
					value = new TextStyleOptions();
				this._hoverStyle = value; }
        }
        /// <summary>Get or set 'labelStyle'</summary>
        [ValueConverter(typeof(ObjectConverter), false, "_LabelStyleOption")]
        public ILabelStyleOption labelStyle
        {
            get {
				return this._labelStyle; 
			}
            set { 
				if (Object.ReferenceEquals(this._labelStyle, value))
					return; 
				// Null becomes a new LabelStyleOption; titleStyle uses the same type and rule with
				// its own instance.
				if (value == default)
					value = new LabelStyleOption();
				this._labelStyle = value; }
        }
        /// <summary>Get or set 'titleStyle'</summary>
        [ValueConverter(typeof(ObjectConverter), false, "_LabelStyleOption")]
        public ILabelStyleOption titleStyle
        {
            get {
				return this._titleStyle; 
			}
            set { 
				if (Object.ReferenceEquals(this._titleStyle, value))
					return; 
				if (value == default)
					value = new LabelStyleOption();
				this._titleStyle = value; }
        }
        /// <summary>Get or set 'majorUnit'</summary>
        [ValueConverter(typeof(NumericJsonConverter), false)]
        public IAxisBound majorUnit
        {
            get {
				return this._majorUnit; 
			}
            set { 
				if (Object.ReferenceEquals(this._majorUnit, value))
					return; 
				// Null resets to a new DateValueSettings, so majorUnit and minorUnit never read
				// null after assignment through these setters. Each axis owns its own two
				// instances, created in the constructor.
				if (value == default)
					value = new DateValueSettings();
				this._majorUnit = value; }
        }
        /// <summary>Get or set 'minorUnit'</summary>
        [ValueConverter(typeof(NumericJsonConverter), false)]
        public IAxisBound minorUnit
        {
            get {
				return this._minorUnit; 
			}
            set { 
				if (Object.ReferenceEquals(this._minorUnit, value))
					return; 
				if (value == default)
					value = new DateValueSettings();
				this._minorUnit = value; }
        }
        /// <summary>Get or set 'dateMode'</summary>
        [ValueConverter(typeof(NullableIntJsonConverter), true, typeof(GrapeCity.DataVisualization.Options.DateMode))]
        public GrapeCity.DataVisualization.Options.DateMode? dateMode
        {
            get {
				
				return this._dateMode; 
			}
            set { 
				if (this._dateMode == value)
					return; 
				this._dateMode = value; }
        }
        /// <summary>Get or set 'majorTicks'</summary>
        [ValueConverter(typeof(NullableIntJsonConverter), true, typeof(GrapeCity.DataVisualization.Options.TickMark), GrapeCity.DataVisualization.Options.TickMark.Outside)]
        public GrapeCity.DataVisualization.Options.TickMark? majorTicks
        {
            get {
				
				return this._majorTicks; 
			}
            set { 
				// The nullable TickMark lets majorTicks and minorTicks be unset, unlike the
				// non-nullable groupGrid.
				if (this._majorTicks == value)
					return; 
				this._majorTicks = value; }
        }
        /// <summary>Get or set 'minorTicks'</summary>
        [ValueConverter(typeof(NullableIntJsonConverter), true, typeof(GrapeCity.DataVisualization.Options.TickMark), GrapeCity.DataVisualization.Options.TickMark.None)]
        public GrapeCity.DataVisualization.Options.TickMark? minorTicks
        {
            get {
				
				return this._minorTicks; 
			}
            set { 
				if (this._minorTicks == value)
					return; 
				this._minorTicks = value; }
        }
        /// <summary>Get or set 'majorTickSize'</summary>
        [ValueConverter(typeof(NullableDoubleConverter), true, 4d)]
        public double? majorTickSize
        {
            get {
				
				return this._majorTickSize; 
			}
            set { 
				// double? equality: null == null is true and 4.0 == 4.0 returns early, but NaN
				// never equals itself, so assigning NaN stores it again every time.
				if (this._majorTickSize == value)
					return; 
				this._majorTickSize = value; }
        }
        /// <summary>Get or set 'minorTickSize'</summary>
        [ValueConverter(typeof(NullableDoubleConverter), true, 2d)]
        public double? minorTickSize
        {
            get {
				
				return this._minorTickSize; 
			}
            set { 
				if (this._minorTickSize == value)
					return; 
				this._minorTickSize = value; }
        }
        /// <summary>Get or set 'majorTickStyle'</summary>
        [ValueConverter(typeof(ObjectConverter), true, "_StyleOption", false, false, GrapeCity.DataVisualization.Chart.ErrorCode.StyleRequired)]
        public BackgroundStyle majorTickStyle
        {
            get {
				return this._majorTickStyle; 
			}
            set { 
				if (Object.ReferenceEquals(this._majorTickStyle, value))
					return; 
				// Same null-to-new-StyleOption reset as style; majorTickStyle and minorTickStyle
				// start as separate instances.
				if (value == default)
					value = new StyleOption();
				this._majorTickStyle = value; }
        }
        /// <summary>Get or set 'minorTickStyle'</summary>
        [ValueConverter(typeof(ObjectConverter), true, "_StyleOption", false, false, GrapeCity.DataVisualization.Chart.ErrorCode.StyleRequired)]
        public BackgroundStyle minorTickStyle
        {
            get {
				return this._minorTickStyle; 
			}
            set { 
				if (Object.ReferenceEquals(this._minorTickStyle, value))
					return; 
				if (value == default)
					value = new StyleOption();
				this._minorTickStyle = value; }
        }
        /// <summary>Get or set 'majorGrid'</summary>
        [ValueConverter(typeof(NullableBoolJsonConverter), true, false)]
        public bool majorGrid
        {
            get {
				
				return this._majorGrid; 
			}
            set { 
				// Plain bool, so only a true/false change is stored; there is no way to clear it
				// back to unset.
				if (this._majorGrid == value)
					return; 
				this._majorGrid = value; }
        }
        /// <summary>Get or set 'minorGrid'</summary>
        [ValueConverter(typeof(NullableBoolJsonConverter), true, false)]
        public bool minorGrid
        {
            get {
				
				return this._minorGrid; 
			}
            set { 
				if (this._minorGrid == value)
					return; 
				this._minorGrid = value; }
        }
        /// <summary>Get or set 'majorGridStyle'</summary>
        [ValueConverter(typeof(ObjectConverter), true, "_StyleOption", false, false, GrapeCity.DataVisualization.Chart.ErrorCode.StyleRequired)]
        public BackgroundStyle majorGridStyle
        {
            get {
				return this._majorGridStyle; 
			}
            set { 
				if (Object.ReferenceEquals(this._majorGridStyle, value))
					return; 
				// The grid style setters reset null to a fresh StyleOption, independent of whether
				// majorGrid or minorGrid is true.
				if (value == default)
					value = new StyleOption();
				this._majorGridStyle = value; }
        }
        /// <summary>Get or set 'minorGridStyle'</summary>
        [ValueConverter(typeof(ObjectConverter), true, "_StyleOption", false, false, GrapeCity.DataVisualization.Chart.ErrorCode.StyleRequired)]
        public BackgroundStyle minorGridStyle
        {
            get {
				return this._minorGridStyle; 
			}
            set { 
				if (Object.ReferenceEquals(this._minorGridStyle, value))
					return; 
				if (value == default)
					value = new StyleOption();
				this._minorGridStyle = value; }
        }
        /// <summary>Get or set 'lineStyle'</summary>
        [ValueConverter(typeof(ObjectConverter), true, "_StyleOption", false, false, GrapeCity.DataVisualization.Chart.ErrorCode.StyleRequired)]
        public BackgroundStyle lineStyle
        {
            get {
				return this._lineStyle; 
			}
            set { 
				if (Object.ReferenceEquals(this._lineStyle, value))
					return; 
				if (value == default)
					value = new StyleOption();
				this._lineStyle = value; }
        }
        /// <summary>Get or set 'origin'</summary>
        [ValueConverter(typeof(NullableDoubleConverter), true)]
        public double? origin
        {
            get {
				
				return this._origin; 
			}
            set { 
				// origin has no validator and no default on its attribute; it starts null and
				// accepts any double, including NaN.
				if (this._origin == value)
					return; 
				this._origin = value; }
        }
        /// <summary>Get or set 'reversed'</summary>
        [ValueConverter(typeof(NullableBoolJsonConverter), true, false)]
        public bool? reversed
        {
            get {
				
				return this._reversed; 
			}
            set { 
				if (this._reversed == value)
					return; 
				this._reversed = value; }
        }
        /// <summary>Get or set 'labelAngle'</summary>
        [ValueConverter(typeof(NullableDoubleListJsonConverter), true)]
		[Validator(typeof(NullableDoubleListValidator), false)]
        public List<double?> labelAngle
        {
            get {
				return this._labelAngle; 
			}
            set { 
				// Validated like plots, with NullableDoubleListValidator(false); entries may
				// themselves be null because the element type is double?.
				value = new NullableDoubleListValidator(false).validate(value, "charts.chart.axes<Axis>.labelAngle<double?[]>", this); 
				if (Object.ReferenceEquals(this._labelAngle, value))
					return; 
				this._labelAngle = value; }
        }
        /// <summary>Get or set 'logBase'</summary>
        [ValueConverter(typeof(NullableDoubleConverter), true, 10d)]
		[Validator(typeof(NullableDoubleRangeValidator), true)]
        public double? logBase
        {
            get {
				
				return this._logBase; 
			}
            set { 
				// The validated value is what gets compared, so a value changed by the validator
				// is compared in its changed form. The field starts null although its converter
				// attribute carries 10d.
				value = new NullableDoubleRangeValidator(true).validate(value, "charts.chart.axes<Axis>.logBase<double>", this); 
				if (this._logBase == value)
					return; 
				this._logBase = value; }
        }
        /// <summary>Get or set 'labelAlignment'</summary>
        [ValueConverter(typeof(NullableIntJsonConverter), true, typeof(GrapeCity.DataVisualization.Options.HAlign))]
        public GrapeCity.DataVisualization.Options.HAlign? labelAlignment
        {
            get {
				
				return this._labelAlignment; 
			}
            set { 
				if (this._labelAlignment == value)
					return; 
				this._labelAlignment = value; }
        }
        /// <summary>Get or set 'width'</summary>
        [ValueConverter(typeof(ValueOptionTypedJsonConverter), false, 0, 1, true, false)]
		[Validator(typeof(RangeValueValidator), false, 0, 1)]
        public Dimension width
        {
            get {
				return this._width; 
			}
            set { 
				// width, height, maxWidth and maxHeight each build a RangeValueValidator with the
				// same arguments, (false, 0, 1, false, false, false), matching the 0 and 1 on
				// their attributes; only the path string differs.
				value = new RangeValueValidator(false, 0, 1, false, false, false).validate(value, "charts.chart.axes<Axis>.width<SizeOption?>", this); 
				if (Object.ReferenceEquals(this._width, value))
					return; 
				this._width = value; }
        }
        /// <summary>Get or set 'height'</summary>
        [ValueConverter(typeof(ValueOptionTypedJsonConverter), false, 0, 1, true, false)]
		[Validator(typeof(RangeValueValidator), false, 0, 1)]
        public Dimension height
        {
            get {
				return this._height; 
			}
            set { 
				value = new RangeValueValidator(false, 0, 1, false, false, false).validate(value, "charts.chart.axes<Axis>.height<SizeOption?>", this); 
				if (Object.ReferenceEquals(this._height, value))
					return; 
				this._height = value; }
        }
        /// <summary>Get or set 'maxWidth'</summary>
        [ValueConverter(typeof(ValueOptionTypedJsonConverter), false, 0, 1, true, false)]
		[Validator(typeof(RangeValueValidator), false, 0, 1)]
        public Dimension maxWidth
        {
            get {
				return this._maxWidth; 
			}
            set { 
				value = new RangeValueValidator(false, 0, 1, false, false, false).validate(value, "charts.chart.axes<Axis>.maxWidth<SizeOption?>", this); 
				if (Object.ReferenceEquals(this._maxWidth, value))
					return; 
				this._maxWidth = value; }
        }
        /// <summary>Get or set 'maxHeight'</summary>
        [ValueConverter(typeof(ValueOptionTypedJsonConverter), false, 0, 1, true, false)]
		[Validator(typeof(RangeValueValidator), false, 0, 1)]
        public Dimension maxHeight
        {
            get {
				return this._maxHeight; 
			}
            set { 
				value = new RangeValueValidator(false, 0, 1, false, false, false).validate(value, "charts.chart.axes<Axis>.maxHeight<SizeOption?>", this); 
				if (Object.ReferenceEquals(this._maxHeight, value))
					return; 
				this._maxHeight = value; }
        }
        /// <summary>Get or set 'viewSize'</summary>
        [ValueConverter(typeof(NullableDoubleConverter), false)]
		[Validator(typeof(NullableDoubleValidator), false, 0, 1, false, false, true, false)]
        public double? viewSize
        {
            get {
				
				return this._viewSize; 
			}
            set { 
				// The validator takes (false, 0, 1, false, false, true, false), the same list
				// given on the attribute, and the validated double? is compared with lifted ==.
				value = new NullableDoubleValidator(false, 0, 1, false, false, true, false).validate(value, "charts.chart.axes<Axis>.viewSize<double?>", this); 
				if (this._viewSize == value)
					return; 
				this._viewSize = value; }
        }
        /// <summary>Get or set 'scrollbarVisible'</summary>
        [ValueConverter(typeof(NullableBoolJsonConverter), true, true)]
        public bool? scrollbarVisible
        {
            get {
				
				return this._scrollbarVisible; 
			}
            set { 
				if (this._scrollbarVisible == value)
					return; 
				this._scrollbarVisible = value; }
        }
        /// <summary>Get or set 'groupGrid'</summary>
        [ValueConverter(typeof(NullableIntJsonConverter), true, typeof(GrapeCity.DataVisualization.Options.TickMark), GrapeCity.DataVisualization.Options.TickMark.Outside)]
        public GrapeCity.DataVisualization.Options.TickMark groupGrid
        {
            get {
				return this._groupGrid; 
			}
            set { 
				// Non-nullable TickMark, unlike majorTicks and minorTicks, so it always holds a
				// mark and starts as Outside.
				if (this._groupGrid == value)
					return; 
				this._groupGrid = value; }
        }
        /// <summary>Get or set 'groupGridStyle'</summary>
        [ValueConverter(typeof(ObjectConverter), true, "_StyleOption", false, false, GrapeCity.DataVisualization.Chart.ErrorCode.StyleRequired)]
        public BackgroundStyle groupGridStyle
        {
            get {
				return this._groupGridStyle; 
			}
            set { 
				if (Object.ReferenceEquals(this._groupGridStyle, value))
					return; 
				if (value == default)
					value = new StyleOption();
				this._groupGridStyle = value; }
        }
        /// <summary>Get or set 'useActualMax'</summary>
        [ValueConverter(typeof(NullableBoolJsonConverter), true, false)]
        public bool? useActualMax
        {
            get {
				
				return this._useActualMax; 
			}
            set { 
				// Nullable bool: null, false and true are three distinct states here, and the
				// converter attribute carries false; useActualMin behaves the same way.
				if (this._useActualMax == value)
					return; 
				this._useActualMax = value; }
        }
        /// <summary>Get or set 'useActualMin'</summary>
        [ValueConverter(typeof(NullableBoolJsonConverter), true, false)]
        public bool? useActualMin
        {
            get {
				
				return this._useActualMin; 
			}
            set { 
				if (this._useActualMin == value)
					return; 
				this._useActualMin = value; }
        }
        /// <summary>Get or set 'rules'</summary>
        [ValueConverter(typeof(ItemListJsonConverter), false, "_RuleOption")]
        public List<OverlayRule> rules
        {
            get {
				return this._rules; 
			}
            set { 
				if (Object.ReferenceEquals(this._rules, value))
					return; 
				// The field is assigned first and then replaced by a new empty list on null, so
				// rules never reads null after this setter. Setting null over a non-empty list
				// drops its items, while assigning the current list again returns before anything
				// changes.
				this._rules = value; 
				if (value == default)
					this._rules = new List<OverlayRule>();
			}
        }
        /// <summary>Get or set 'unitLabel'</summary>
        [ValueConverter(typeof(ObjectConverter), false, "_UnitLabelOption")]
        public ILabelOption unitLabel
        {
            get {
				return this._unitLabel; 
			}
            set { 
				if (Object.ReferenceEquals(this._unitLabel, value))
					return; 
				// Null becomes a new DataLabel2, so unitLabel stays non-null after assignment
				// through this setter.
				if (value == default)
					value = new DataLabel2();
				this._unitLabel = value; }
        }
        /// <summary>Get or set 'plugins'</summary>
        [ValueConverter(typeof(ItemListJsonConverter), false, "_ConfigPluginOption")]
        public List<IPluginConfig> plugins
        {
            get {
				return this._plugins; 
			}
            set { 
				if (Object.ReferenceEquals(this._plugins, value))
					return; 
				// Same order as rules: store the value, then substitute a new empty list if it was
				// null.
				this._plugins = value; 
				if (value == default)
					this._plugins = new List<IPluginConfig>();
			}
        }
        /// <summary>Get or set 'axisPadding'</summary>
        [ValueConverter(typeof(NullableDoubleConverter), true, 0)]
        public double axisPadding
        {
            get {
				return this._axisPadding; 
			}
            set { 
				// Plain double, so NaN is never equal to the stored value and is always stored
				// again.
				if (this._axisPadding == value)
					return; 
				this._axisPadding = value; }
        }
        /// <summary>Get or set 'labelTemplate'</summary>
        [ValueConverter(typeof(StringListConverter), true)]
		[Validator(typeof(StringListValidator), true, true, false, false)]
        public List<string> labelTemplate
        {
            get {
				return this._labelTemplate; 
			}
            set { 
				// Validated with six arguments, (true, true, false, false, true, default), where
				// the attribute lists four. The field starts null, so unlike plots it reads null
				// until something is set.
				value = new StringListValidator(true, true, false, false, true, default).validate(value, "charts.chart.axes<Axis>.labelTemplate<string[]>", this); 
				if (Object.ReferenceEquals(this._labelTemplate, value))
					return; 
				this._labelTemplate = value; }
        }
        /// <summary>Get or set 'name'</summary>
        [ValueConverter(typeof(StringConverter), true)]
        public string name
        {
            get {
				
				return this._name; 
			}
            set { 
				// The equality check runs before null is turned into "". On a fresh axis, where
				// _name is null, assigning null therefore returns early and the name stays null.
				// Once another name is stored, assigning null stores "". For example, null on a
				// new axis leaves null, while "Y1" followed by null leaves "".
				if (this._name == value)
					return; 
				if (value == default)
					value = "";
				this._name = value; }
        }
        #endregion

        #region private members
        /// <summary>
        /// Backing fields for the properties above. The constructor sets every one of them and the
        /// setters hold the validation and defaulting rules, so code writing a field directly
        /// bypasses both.
        /// </summary>
        private GrapeCity.DataVisualization.Options.AxisType _type;
        private List<string> _plots;
        private string _title;
        private GrapeCity.DataVisualization.Options.AxisPosition? _position;
        private GrapeCity.DataVisualization.Options.OverlappingLabels? _overlappingLabels;
        private GrapeCity.DataVisualization.Options.AxisPosition? _labels;
        private Dimension _max;
        private Dimension _min;
        private IFormat _format;
        private IScaleOption _scale;
        private bool? _percentage;
        private bool? _axisLine;
        /// <summary>
        /// Declared as BackgroundStyle but filled with StyleOption instances by the constructor and
        /// by the style setter's null reset.
        /// </summary>
        private BackgroundStyle _style;
        private TextStyle _textStyle;
        private TextStyle _hoverStyle;
        private ILabelStyleOption _labelStyle;
        private ILabelStyleOption _titleStyle;
        private IAxisBound _majorUnit;
        private IAxisBound _minorUnit;
        private GrapeCity.DataVisualization.Options.DateMode? _dateMode;
        private GrapeCity.DataVisualization.Options.TickMark? _majorTicks;
        private GrapeCity.DataVisualization.Options.TickMark? _minorTicks;
        private double? _majorTickSize;
        private double? _minorTickSize;
        private BackgroundStyle _majorTickStyle;
        private BackgroundStyle _minorTickStyle;
        private bool _majorGrid;
        private bool _minorGrid;
        private BackgroundStyle _majorGridStyle;
        private BackgroundStyle _minorGridStyle;
        private BackgroundStyle _lineStyle;
        private double? _origin;
        private bool? _reversed;
        private List<double?> _labelAngle;
        private double? _logBase;
        private GrapeCity.DataVisualization.Options.HAlign? _labelAlignment;
        private Dimension _width;
        private Dimension _height;
        private Dimension _maxHeight;
        private Dimension _maxWidth;
        private double? _viewSize;
        private bool? _scrollbarVisible;
        private GrapeCity.DataVisualization.Options.TickMark _groupGrid;
        private BackgroundStyle _groupGridStyle;
        private bool? _useActualMax;
        private bool? _useActualMin;
        /// <summary>
        /// Non-null after the constructor and after any assignment through the rules setter.
        /// </summary>
        private List<OverlayRule> _rules;
        private ILabelOption _unitLabel;
        private List<IPluginConfig> _plugins;
        private double _axisPadding;
        /// <summary>
        /// Starts null; through its setter, a non-null tooltip carries a scope.
        /// </summary>
        private TooltipOption _tooltip;
        private List<ITracker> _trackers;
        private List<string> _labelTemplate;
        /// <summary>
        /// May be null or "", depending on the order of assignments described in the name setter.
        /// </summary>
        private string _name;
        #endregion
    }
    #endregion
}
