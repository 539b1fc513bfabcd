/*
 * Holds chart-wide layout and styling settings: grid placement, axes, legends, plot-area styles,
 * spacing, text style, coordinate systems, plugins and sizing. Attributes on each property name
 * the converter and, for some, the validator tied to it. Setters store a value only when it
 * differs from the current one, and several replace null with a fresh default so those properties
 * never read as null. The constructor seeds every field first and only then loads JSON, if given.
 * queryInterface lets callers ask for this object under two specific interface names.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ChartOptions : OptionBase, PlotAreaOption, IChartOption, IChartLayoutOption, IInterfaceQuery
	{
		#region Fields

		private int? _rowIndex;
		private int? _column;
		private List<IAxis2> _axes;
		private ILegend2 _legend;
		private List<LegendOption3> _legends;
		private BackgroundStyle _plotAreaStyle;
		private BackgroundStyle _innerPlotAreaStyle;
		private PaddingOption3 _padding;
		private BackgroundStyle _style;
		private TextStyle _textStyle;
		private List<ILayoutConfig> _coordinateSystems;
		private List<IPluginConfig> _plugins;
		private Margin _plotsMargin;
		private SizeOption _innerMinSize;
		#endregion

		#region Properties
		[ValueConverter(typeof(NullableDoubleConverter), new object[] { true, null, true })]
		[Validator(typeof(IntRangeValidator), new object[] { true, null, 0, null })]
		public int? row {
			get {
				return _rowIndex;
			}
			set {
				// The validator sets a lower bound of 0 and no upper bound, and its return value
				// replaces the incoming value before comparison and storage.
				value = new IntRangeValidator(true,null,0,null,false).validate(value, TextResources.DecodeText("", 58003), this);
				var newValue = value;
				var oldValue = _rowIndex;
				// Two nullables count as equal only when both are null or both hold the same
				// number. Example: old null, new 0 gives 0==0 from GetValueOrDefault but differing
				// HasValue, so 0 is still stored.
				if (oldValue.GetValueOrDefault()==newValue.GetValueOrDefault()&oldValue.HasValue==newValue.HasValue){
					return;
				}
				_rowIndex = value;
			}
		}

		[ValueConverter(typeof(NullableDoubleConverter), new object[] { true, null, true })]
		[Validator(typeof(IntRangeValidator), new object[] { true, null, 0, null })]
		public int? column {
			get {
				return _column;
			}
			set {
				// Same bounds and equality rule as row, with its own message passed to the
				// validator.
				value = new IntRangeValidator(true,null,0,null,false).validate(value, TextResources.DecodeText("", 62229), this);
				var newValue = value;
				var oldValue = _column;
				if (oldValue.GetValueOrDefault()==newValue.GetValueOrDefault()&oldValue.HasValue==newValue.HasValue){
					return;
				}
				_column = value;
			}
		}

		[ValueConverter(typeof(ItemListJsonConverter), new object[] { false, "_AxisOption" })]
		public List<IAxis2> Axes {
			get {
				return _axes;
			}
			set {
				// Passing the list already held does nothing; null becomes a new empty list, so
				// Axes is never null after a set.
				if (_axes!=null&&(object)_axes==(object)value){
					return;
				}
				if (value==null){
					value = new List<IAxis2>();
				}
				_axes = value;
			}
		}

		[ValueConverter(typeof(ObjectConverter), new object[] { false, "_GlobalLegendOption" })]
		public ILegend2 legend {
			get {
				return _legend;
			}
			set {
				// A null legend is replaced by a new LegendOptions2, which matches the constructor
				// default.
				if ((object)_legend==(object)value){
					return;
				}
				if (value==null){
					value = new LegendOptions2();
				}
				_legend = value;
			}
		}

		[ValueConverter(typeof(ItemListJsonConverter), new object[] { false, "_LegendOption" })]
		public List<LegendOption3> legends {
			get {
				return _legends;
			}
			set {
				// Same rule as Axes: the same instance is ignored and null becomes an empty list.
				if (_legends!=null&&(object)_legends==(object)value){
					return;
				}
				if (value==null){
					value = new List<LegendOption3>();
				}
				_legends = value;
			}
		}

		[ValueConverter(typeof(ObjectConverter), new object[] { true, "_StyleOption", false, false, ErrorCode.StyleRequired })]
		public BackgroundStyle plotAreaStyle {
			get {
				return _plotAreaStyle;
			}
			set {
				// Unlike style, this property accepts null, which is also its constructor default.
				if ((object)_plotAreaStyle==(object)value){
					return;
				}
				_plotAreaStyle = value;
			}
		}

		[ValueConverter(typeof(ObjectConverter), new object[] { true, "_StyleOption", false, false, ErrorCode.StyleRequired })]
		public BackgroundStyle innerPlotAreaStyle {
			get {
				return _innerPlotAreaStyle;
			}
			set {
				if ((object)_innerPlotAreaStyle==(object)value){
					return;
				}
				_innerPlotAreaStyle = value;
			}
		}

		[ValueConverter(typeof(BoxSpacingConverter), new object[] { false })]
		public PaddingOption3 padding {
			get {
				return _padding;
			}
			set {
				if ((object)_padding==(object)value){
					return;
				}
				_padding = value;
			}
		}

		[ValueConverter(typeof(ObjectConverter), new object[] { true, "_StyleOption", false, false, ErrorCode.StyleRequired })]
		public BackgroundStyle style {
			get {
				return _style;
			}
			set {
				if ((object)_style==(object)value){
					return;
				}
				// Null is replaced by a new StyleOption, so style always reads as an object.
				if (value==null){
					value = new StyleOption();
				}
				_style = value;
			}
		}

		[ValueConverter(typeof(ObjectConverter), new object[] { false, "_TextStyleOption" })]
		public TextStyle textStyle {
			get {
				return _textStyle;
			}
			set {
				if ((object)_textStyle==(object)value){
					return;
				}
				// Null is replaced by a new TextStyleOptions, which matches the constructor
				// default.
				if (value==null){
					value = new TextStyleOptions();
				}
				_textStyle = value;
			}
		}

		[ValueConverter(typeof(ItemListJsonConverter), new object[] { false, "_CoordinateSystemOption" })]
		public List<ILayoutConfig> coordinateSystems {
			get {
				return _coordinateSystems;
			}
			set {
				// Same rule as Axes: the same instance is ignored and null becomes an empty list.
				if (_coordinateSystems!=null&&(object)_coordinateSystems==(object)value){
					return;
				}
				if (value==null){
					value = new List<ILayoutConfig>();
				}
				_coordinateSystems = value;
			}
		}

		[ValueConverter(typeof(ItemListJsonConverter), new object[] { false, "_ConfigPluginOption" })]
		public List<IPluginConfig> plugins {
			get {
				return _plugins;
			}
			set {
				// Null always swaps in a new empty list, even when the current list is already
				// empty. Any other value is stored unless it is the list already held.
				if (value==null){
					_plugins = new List<IPluginConfig>();
					return;
				}
				if (_plugins==null||(object)_plugins!=(object)value){
				_plugins = value;
				}
			}
		}

		[ValueConverter(typeof(PaddingConverter), new object[] { false, false })]
		[Validator(typeof(ThicknessValidator), new object[] { false })]
		public Margin plotsMargin {
			get {
				return _plotsMargin;
			}
			set {
				// The validated result is what gets compared and stored. No null substitution
				// happens here, so plotsMargin can stay null.
				value = new ThicknessValidator(false).validate(value, TextResources.DecodeText("", 59189), this);
				if (_plotsMargin==null||(object)_plotsMargin!=(object)value){
					_plotsMargin = value;
				}
			}
		}

		[ValueConverter(typeof(ObjectConverter), new object[] { false, "_SizeOption" })]
		public SizeOption innerMinSize {
			get {
				return _innerMinSize;
			}
			set {
				// Only the reference is compared, and null is stored as given.
				if ((object)_innerMinSize==(object)value){
					return;
				}
				_innerMinSize = value;
			}
		}
		#endregion

		#region Constructors

		/// <summary>
		/// The base constructor receives null instead of the JSON. Fields are seeded first, and
		/// LoadOptions runs last and only when json has a value. Without json, the object keeps
		/// exactly these defaults.
		/// </summary>
		public ChartOptions(JsonElement? json = null,bool? createProxy=null):base(null,createProxy){
			_rowIndex = null;
			_column = null;
			_axes = new List<IAxis2>();
			_legend = new LegendOptions2();
			_legends = new List<LegendOption3>();
			_plotAreaStyle = null;
			_innerPlotAreaStyle = null;
			_padding = null;
			_style = new StyleOption();
			_textStyle = new TextStyleOptions();
			_coordinateSystems = new List<ILayoutConfig>();
			_plugins = new List<IPluginConfig>();
			_plotsMargin = null;
			_innerMinSize = null;
			if (json.HasValue){
				OptionHelper.LoadOptions(this,json,createProxy);
			}
		}
		#endregion

		#region Methods

		public IInterfaceQuery queryInterface(string interfaceName){
			// Returns this object for either of the two names, and null for any other string,
			// including null.
			if(interfaceName==TextResources.DecodeText("", 61543)||interfaceName==TextResources.DecodeText("", 63671)){
				return this;
			}
			return null;
		}
		#endregion
	}
}
