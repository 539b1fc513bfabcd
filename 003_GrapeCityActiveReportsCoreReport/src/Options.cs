/*
 * Defines chart option objects for ranges, single values, overlay elements, margins, palette
 * items, axis titles and parallel plots, each filled from JSON. Every constructor sets its own
 * defaults first and then, only when a JsonElement is supplied, calls OptionHelper.LoadOptions for
 * its own type, so loaded values override those defaults. The attributes on each property name the
 * converter, and sometimes the validator, for that property, and several setters also run the
 * validator directly or turn null into a default. Every constructor except DefaultParallelOptions
 * passes null as the option to its base constructor and does the loading itself.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
	#region Coordinate

	/// <summary>
	/// Range option with start and end values, a width, and an end offset that defaults to 10.
	/// </summary>
	internal class RangeOptions : Annotation2, LineOverlayOption2, LineOverlayOption, IAnnotation2, ConditionOption, IChartOption {
		string _start;
		string _end;
		double _width;
		double _endOffset;
		[ValueConverter(typeof(StringConverter), new object[] { true })]
		public override string type {
			// The type is fixed: the getter returns the typeName assigned in the constructor, and
			// the setter discards incoming values, so loading JSON cannot change it.
			get => typeName;
			set {
				//ignore settting
			}
		}
		
		/// <summary>
		/// Gets or sets the gap from the end of the coordinate.
		/// Default value: 10
		/// </summary>
		[ValueConverter(typeof(NullableDoubleConverter), new object[] { true, 10d })]
		public double endOffset {
			get => _endOffset;
			set {
				if (_endOffset != value) {
					_endOffset = value;
				}
			}
		}
		/// <summary>
		/// Gets or sets the range of coordinate for place entities.
		/// Default value: 0
		/// </summary>
		[ValueConverter(typeof(NullableDoubleConverter), new object[] { true, 0 })]
		public double width {
			get => _width;
			set {
				if (_width != value) {
					_width = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the start value used by the coordinate.
		/// Default value: NULL
		/// </summary>
		[ValueConverter(typeof(StringConverter), new object[] { true })]
		public string start {
			get => _start;
			set {
				if (_start != value) {
					_start = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the end value used by the coordinate.
		/// Default value: NULL
		/// </summary>
		[ValueConverter(typeof(StringConverter), new object[] { true })]
		public string end {
			get => _end;
			set {
				if (_end != value) {
					_end = value;
				}
			}
		}
		public RangeOptions(JsonElement? option = null, bool? _strictMode = null): base(null, _strictMode) {
			typeName = TextResources.DecodeText("", 60447);
			// Set here, before loading, so the default of 10 holds unless the JSON supplies an
			// endOffset.
			_endOffset = 10;
			// Loading runs after the type name and default are set, so loaded properties overwrite
			// defaults and not the reverse.
			if(option != null) {
				OptionHelper.LoadOptions<RangeOptions>(this, option, _strictMode);
			}
		}
	}

	/// <summary>
	/// Wraps a single AggregateValue, which is converted from a primitive JSON value and has no
	/// default.
	/// </summary>
	internal class ValueOption : OptionBase, IValueOption, IChartOption {
		AggregateValue _value;
		[ValueConverter(typeof(PrimitiveValueJsonConverter), new object[] { true })]
		public AggregateValue value {
			get => _value;
			set {
				if (_value != value) {
					_value = value;
				}
			}
		}
		public ValueOption(JsonElement? option = null, bool? _strictMode = null): base(null, _strictMode) {
			if(option != null) {
				OptionHelper.LoadOptions<ValueOption>(this, option, _strictMode);
			}
		}
	}

	/// <summary>
	/// Shared base that records the strict-mode flag and the JSON element passed to its
	/// constructor.
	/// </summary>
	internal class OptionBase : IStrictModeOption, IChartOption {
		JsonElement? _option;
		bool? _strictModeValue;
		public OptionBase(JsonElement? option = null, bool? _strictMode = null) {
			// The flag is stored before any loading, so the load below and later validators that
			// receive this object can read _strictMode.
			_strictModeValue = _strictMode;
			_setOption(option);
			// Only reached with a non-null option, which among the classes shown only
			// DefaultParallelOptions supplies; the others pass null and load their own type after
			// setting defaults.
			if(option != null) {
				OptionHelper.LoadOptions<OptionBase>(this, option, _strictMode);
			}
		}
		public void _setOption(JsonElement? option) {
			_option = option;
		}
		/// <summary>
		/// Returns the element last given to _setOption, which is null when the constructor
		/// received null.
		/// </summary>
		public JsonElement? option() {
			return _option;
		}
		/// <summary>
		/// Read-only, and it returns exactly the nullable flag captured by the constructor.
		/// </summary>
		[Excluded]
		public bool? _strictMode {
			get => _strictModeValue;
		}
	}

	#endregion

	#region Element

	/// <summary>
	/// Overlay element options: a rule list, a display layer, and load, update and hover
	/// animations.
	/// </summary>
	internal class ElementOptions : OptionBase, ConditionOption, IChartOption {
		protected string typeName;
		OverlayDisplay? _display;
		List<OverlayRule> _rules;
		IAnimation _loadAnimation;
		IAnimation _updateAnimation;
		IScaledAnimation _hoverAnimation;

		[ValueConverter(typeof(ItemListJsonConverter), new object[] { false, "_RuleOption" })]
		public List<OverlayRule> rules {
			get => _rules;
			set {
				// A null assignment becomes a new empty list, and the constructor also starts with
				// an empty list, so this property never returns null.
				if (value == null) {
					_rules = new List<OverlayRule>();
					return;
				}
				if (_rules == null || _rules != value) {
					_rules = value;
				}
			}
		}
		/// <summary>
		/// Gets or sets the element type name.
		/// </summary>
		[ValueConverter(typeof(StringConverter), new object[] { true })]
		public virtual string type {
			get { return typeName; }
			set { 
				if (typeName == null || typeName != value) {
					typeName = value;
				}
			}
		}
		[ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(OverlayDisplay), OverlayDisplay.Front })]
		public OverlayDisplay? display {
			get => _display;
			set {
				// Null values are stored as given, so display can be cleared back to unset.
				if (!value.HasValue || value != _display) {
					_display = value;
				}
			}
		}
		[ValueConverter(typeof(AnimationConverter), new object[] { true })]
		public IAnimation loadAnimation {
			get => _loadAnimation;
			set {
				if (_loadAnimation != value) {
					_loadAnimation = value;
				}
			}
		}
		[ValueConverter(typeof(ElementJsonConverter), new object[] { true })]
		public IAnimation updateAnimation {
			get => _updateAnimation;
			set {
				if (_updateAnimation != value) {
					_updateAnimation = value;
				}
			}
		}
		[ValueConverter(typeof(ObjectFlagJsonConverter), new object[] { true })]
		[Validator(typeof(DurationValidator), new object[] { false })]
		public IScaledAnimation hoverAnimation {
			get => _hoverAnimation;
			set {
				// The hover animation goes through DurationValidator with this property's name and
				// this object, and the value it returns is what gets stored.
				value = new DurationValidator(false).validate(value, TextResources.DecodeText("", 57470), this);
				if (_hoverAnimation != value) {
					_hoverAnimation = value;
				}
			}
		}
		public ElementOptions(JsonElement? option = null, bool? _strictMode = null): base(null, _strictMode) {
			// The empty list is created before loading, so JSON without rules still leaves a
			// usable list.
			_rules = new List<OverlayRule>();
			if(option != null) {
				OptionHelper.LoadOptions<ElementOptions>(this, option, _strictMode);
			}
		}
	}

	/// <summary>
	/// Four-sided spacing, each side a Dimension that starts at a zero length.
	/// </summary>
	internal class MarginOptions : OptionBase, PaddingOption3, IChartOption {
		Dimension _left;
		Dimension _top;
		Dimension _right;
		Dimension _bottom;

		[ValueConverter(typeof(PixelOrValueConverter), new object[] { false })]
		[Validator(typeof(PixelValueValidator), new object[] { false })]
		public Dimension left {
			get => _left;
			set {
				// The value is first validated as a pixel value; a null from the caller or from
				// the validator then becomes a fresh zero length instead of being stored. The
				// other three sides follow the same steps.
				value = new PixelValueValidator(false).validate(value, TextResources.DecodeText("", 60731), this);
				if (value == null) {
					_left = CreateZeroLength();
					return;
				}
				if (_left != value) {
					_left = value;
				}
			}
		}
		[ValueConverter(typeof(PixelOrValueConverter), new object[] { false })]
		[Validator(typeof(PixelValueValidator), new object[] { false })]
		public Dimension top {
			get => _top;
			set {
				value = new PixelValueValidator(false).validate(value, TextResources.DecodeText("", 61480), this);
				if (value == null) {
					_top = CreateZeroLength();
					return;
				}
				if (_top != value) {
					_top = value;
				}
			}
		}
		[ValueConverter(typeof(PixelOrValueConverter), new object[] { false })]
		[Validator(typeof(PixelValueValidator), new object[] { false })]
		public Dimension right {
			get => _right;
			set {
				value = new PixelValueValidator(false).validate(value, TextResources.DecodeText("", 60320), this);
				if (value == null) {
					_right = CreateZeroLength();
					return;
				}
				if (_right != value) {
					_right = value;
				}
			}
		}
		[ValueConverter(typeof(PixelOrValueConverter), new object[] { false })]
		[Validator(typeof(PixelValueValidator), new object[] { false })]
		public Dimension bottom {
			get => _bottom;
			set {
				value = new PixelValueValidator(false).validate(value, TextResources.DecodeText("", 63398), this);
				if (value == null) {
					_bottom = CreateZeroLength();
					return;
				}
				if (_bottom != value) {
					_bottom = value;
				}
			}
		}
		/// <summary>
		/// Builds a new LengthValue of 0 each call, so the sides never share one mutable instance.
		/// </summary>
		static LengthValue CreateZeroLength() {
			return new LengthValue(null, null) {
				type = (ValueOptionType)ChartDataLoader.GetIntValue(14),
				value = 0
			};
		}
		public MarginOptions(JsonElement? option = null, bool? _strictMode = null): base(null, _strictMode) {
			// All four sides get zero lengths before loading, so any side missing from the JSON
			// reads as 0.
			_left = CreateZeroLength();
			_top = CreateZeroLength();
			_right = CreateZeroLength();
			_bottom = CreateZeroLength();
			if(option != null) {
				OptionHelper.LoadOptions<MarginOptions>(this, option, _strictMode);
			}
		}
	}

	#endregion

	#region Palette

	/// <summary>
	/// One palette entry: the data it matches, its color and how it is matched, by default by
	/// index.
	/// </summary>
	internal class PaletteItem : OptionBase, PaletteColor, IChartOption {
		AggregateValue _data;
		IColorOption _color;
		PaletteItemType _type;
		/// <summary>
		/// Gets or sets the paletteItem's data.
		/// </summary>
		[ValueConverter(typeof(PrimitiveValueJsonConverter), new object[] { false })]
		public AggregateValue data {
			get => _data;
			set {
				if (_data != value) {
					_data = value;
				}
			}
		}
		/// <summary>
		/// Color for the paletteItem.
		/// </summary>
		[ValueConverter(typeof(ColorOptionConverter), new object[] { true })]
		public IColorOption color {
			get => _color;
			set {
				if (_color != value) {
					// Null is not stored: it becomes a CSS "transparent" color, so color is
					// non-null after being set to null.
					if (value == null) {
						_color = ColorOptionFactory._buildCssColorOptionFromCss("transparent");
					} else {
						_color = value;
					}
				}
			}
		}

		/// <summary>
		/// Get or set the PaletteItem type.
		/// </summary>
		[ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(PaletteItemType), PaletteItemType.Index })]
		public PaletteItemType type {
			get => _type; 
			set {
				if (_type != value) {
					_type = value;
				}
			}
		}
		public PaletteItem(JsonElement? option = null, bool? _strictMode = null): base(null, _strictMode) {
			// The default color is built before loading and is replaced only if the JSON supplies
			// a color.
			_color = ColorOptionFactory._buildCssColorOptionFromCss(TextResources.DecodeText("", 58939));
			if(option != null) {
				OptionHelper.LoadOptions<PaletteItem>(this, option, _strictMode);
			}
		}
	}

	#endregion

	#region AxisTick

	/// <summary>
	/// Axis options extended with a title position, a gap between title and axis, and a view size
	/// along the x direction.
	/// </summary>
	internal class AxisTitleOptions : AxisOptions, global::ParallelAxisOption, IAxis2, IChartOption {
		double? _xDirectionViewSize;
		TitlePosition _titlePosition;
		double? _titleGap;
		/// <summary>
		/// Gets or sets the x direction view size of the title.
		/// </summary>
		[ValueConverter(typeof(NullableDoubleConverter), new object[] { false })]
		[Validator(typeof(NullableDoubleValidator), new object[] { false, 0, 1, false, false, true, false })]
		public double? xDirectionViewSize {
			get => _xDirectionViewSize;
			set {
				// The validator is built with the same arguments as the attribute above, and its
				// result, not the raw input, is stored.
				value = new NullableDoubleValidator(false, 0, 1, false, false, true, false).validate(value, TextResources.DecodeText("", 60856), this);
				if (_xDirectionViewSize != value) {
					_xDirectionViewSize = value;
				}
			}
		}
		/// <summary>
		/// Gets or sets the axis title position.
		/// Default value: "Start"
		/// </summary>
		[ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(TitlePosition), TitlePosition.Start })]
		public TitlePosition titlePosition {
			get => _titlePosition;
			set {
				if (_titlePosition != value) {
					_titlePosition = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the gap between title and axis.
		/// </summary>
		[ValueConverter(typeof(NullableDoubleConverter), new object[] { true })]
		[Validator(typeof(NullableDoubleValidator), new object[] { true })]
		public double? titleGap {
			get => _titleGap;
			set {
				// The attribute lists only the first argument while this call passes the rest
				// explicitly; the validated result replaces the input before the comparison.
				value = new NullableDoubleValidator(true, null, null, false, false, false, false).validate(value, TextResources.DecodeText("", 58611), this);
				if (_titleGap != value) {
					_titleGap = value;
				}
			}
		}
		public AxisTitleOptions(JsonElement? option = null, bool? _strictMode = null): base(null, _strictMode) {
			// The axis type is set to LinearAxis before loading, so it stays linear unless the
			// JSON names another type.
			type = AxisType.LinearAxis;
			if(option != null) {
				OptionHelper.LoadOptions<AxisTitleOptions>(this, option, _strictMode);
			}
		}
	}

	#endregion

	#region Parallel 

	/// <summary>
	/// Holds one parallel-axis option, converted as an object under the "_ParallelAxisOption" key.
	/// </summary>
	internal class ParallelAxisOption2 : OptionBase, ParallelOption, IChartOption {
		global::ParallelAxisOption _axis;

		[ValueConverter(typeof(ObjectConverter), new object[] { false, "_ParallelAxisOption" })]
		public global::ParallelAxisOption axis {
			get => _axis;
			set {
				if (_axis != value) {
					_axis = value;
				}
			}
		}
		public ParallelAxisOption2(JsonElement? option = null, bool? _strictMode = null): base(null, _strictMode) {
			if(option != null) {
				OptionHelper.LoadOptions<ParallelAxisOption2>(this, option, _strictMode);
			}
		}
	}

	internal class DefaultParallelOptions : OptionBase, IParallelDefaults, IChartOption {
		/// <summary>
		/// The JSON goes straight to OptionBase, which stores it and loads it as OptionBase; this
		/// class adds no properties of its own.
		/// </summary>
		public DefaultParallelOptions(JsonElement? option = null, bool? _strictMode = null): base(option, _strictMode) {
		}
	}

	/// <summary>
	/// Chart options with one extra parallel setting, converted as an object under
	/// "_ParallelConfigOption".
	/// </summary>
	internal class ParallelConfigOptions : ChartOptions, ParallelPlotOption, PlotAreaOption, IChartOption {
		ParallelOption _parallel;
		/// <summary>
		/// parallel setting
		/// </summary>
		[ValueConverter(typeof(ObjectConverter), new object[] { false, "_ParallelConfigOption" })]
		public ParallelOption parallel {
			get => _parallel;
			set {
				if (_parallel != value) {
					_parallel = value;
				}
			}
		}
		public ParallelConfigOptions(JsonElement? option = null, bool? _strictMode = null): base(null, _strictMode) {
			if(option != null) {
				OptionHelper.LoadOptions<ParallelConfigOptions>(this, option, _strictMode);
			}
		}
	}

	/// <summary>
	/// Plot options carrying parallel defaults, converted as an object under "_ParallelOption".
	/// </summary>
	internal class ParallelChartOptions : PlotOption, ParallelPlotConfig, PlotConfigOption, IChartOption {
		IParallelDefaults _parallel;
		[ValueConverter(typeof(ObjectConverter), new object[] { false, "_ParallelOption" })]
		public IParallelDefaults parallel {
			get => _parallel;
			set {
				if (_parallel != value) {
					_parallel = value;
				}
			}
		}
		public ParallelChartOptions(JsonElement? option = null, bool? _strictMode = null): base(null, _strictMode) {
			if(option != null) {
				OptionHelper.LoadOptions<ParallelChartOptions>(this, option, _strictMode);
			}
		}
		public override IInterfaceQuery queryInterface(string name) {
			// When the requested name matches this one decoded interface name, the object answers
			// for itself; every other name goes to the base lookup.
			if (name == TextResources.DecodeText("", 59981)) {
				return this;
			}
			return base.queryInterface(name);
		}
	}
	#endregion
}
