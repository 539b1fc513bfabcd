/*
 * Carries fill and stroke styling for a chart shape: colors, opacities, stroke width and dash
 * pattern, all nullable so that null means unset. The public properties run validators on opacity,
 * width and dash values before storing them. The underscore-prefixed getter and setter pairs read
 * and write the same fields directly and skip validation. The constructor clears every field and
 * then loads from JSON when it is provided.
 */
using System.Text.Json;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class StyleOption : OptionBase, BackgroundStyle, IChartOption, IShapeStyleProperties
	{
		private double? _fillOpacity;
		[ValueConverter(typeof(NullableDoubleConverter), true)]
		[Validator(typeof(NullableDoubleValidator), false, 0, 1, true)]
		public double? fillOpacity
		{
			get
			{
				return _fillOpacity;
			}
			set
			{
				// Validation runs before the change check, and whatever validate returns is what
				// ends up stored.
				value = new NullableDoubleValidator(0 != ChartDataLoader.GetIntValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetIntValue(1), 0 != ChartDataLoader.GetIntValue(1), 0 != ChartDataLoader.GetIntValue(0), 0 != ChartDataLoader.GetIntValue(0), 0 != ChartDataLoader.GetIntValue(0)).validate(value, "fillOpacity", this);
				if(value != _fillOpacity)
				{
					_fillOpacity = value;
				}
			}
		}
		private double? _strokeOpacity;
		[ValueConverter(typeof(NullableDoubleConverter), true)]
		[Validator(typeof(NullableDoubleValidator), false, 0, 1, true)]
		public double? strokeOpacity
		{
			get
			{
				return _strokeOpacity;
			}
			set
			{
				// Follows the same validate-then-compare sequence as fillOpacity, passing its own
				// property name to validate.
				value = new NullableDoubleValidator(0 != ChartDataLoader.GetIntValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetIntValue(1), 0 != ChartDataLoader.GetIntValue(1), 0 != ChartDataLoader.GetIntValue(0), 0 != ChartDataLoader.GetIntValue(0), 0 != ChartDataLoader.GetIntValue(0)).validate(value, "strokeOpacity", this);
				if(value != _strokeOpacity)
				{
					_strokeOpacity = value;
				}
			}
		}
		private IColorOption _stroke;
		[ValueConverter(typeof(ColorOptionConverter), true)]
		public virtual IColorOption stroke
		{
			get
			{
				return _stroke;
			}
			set
			{
				// The stroke color is not validated, and a null current value always takes the new
				// one, including null.
				if(_stroke == null || _stroke != value)
				{
					_stroke = value;
				}
			}
		}
		private double? _strokeWidth;
		[ValueConverter(typeof(NullableDoubleConverter), true)]
		[Validator(typeof(NullableDoubleValidator), false, 0, null, true)]
		public double? strokeWidth
		{
			get
			{
				return _strokeWidth;
			}
			set
			{
				// Differs from the opacity setters only in passing null where they pass
				// ChartDataLoader.GetIntValue(1).
				value = new NullableDoubleValidator(0 != ChartDataLoader.GetIntValue(0), ChartDataLoader.GetDoubleValue(0), null, 0 != ChartDataLoader.GetIntValue(1), 0 != ChartDataLoader.GetIntValue(0), 0 != ChartDataLoader.GetIntValue(0), 0 != ChartDataLoader.GetIntValue(0)).validate(value, "strokeWidth", this);
				// Assigns whenever no width is stored yet or the validated value differs from the
				// stored one.
				if(false == _strokeWidth.HasValue || _strokeWidth != value)
				{
					_strokeWidth = value;
				}
			}
		}
		private string _strokeDasharray;
		[ValueConverter(typeof(StringConverter), true)]
		[Validator(typeof(PatternStringValidator), false)]
		public string strokeDasharray
		{
			get
			{
				return _strokeDasharray;
			}
			set
			{
				// Dash patterns go through PatternStringValidator, and its result replaces the
				// incoming string before the comparison.
				value = new PatternStringValidator(0 != ChartDataLoader.GetIntValue(0)).validate(value, "strokeDasharray", this);
				if(_strokeDasharray != value)
				{
					_strokeDasharray = value;
				}
			}
		}
		private IColorOption _fill;
		[ValueConverter(typeof(ColorOptionConverter), true)]
		public virtual IColorOption fill
		{
			get
			{
				return _fill;
			}
			set
			{
				if(_fill == null || _fill != value)
				{
					_fill = value;
				}
			}
		}
		/// <summary>
		/// These accessors touch the backing fields without running any validator, so nothing
		/// checks the values set through them.
		/// </summary>
		public double? _getFillOpacity()
		{
			return _fillOpacity;
		}
		public void _setFillOpacity(double? value)
		{
			_fillOpacity = value;
		}
		public double? _getStrokeOpacity()
		{
			return _strokeOpacity;
		}
		public void _setStrokeOpacity(double? value)
		{
			_strokeOpacity = value;
		}
		public IColorOption _getStroke()
		{
			return _stroke;
		}
		public void _setStroke(IColorOption value)
		{
			_stroke = value;
		}
		public double? _getStrokeWidth()
		{
			return _strokeWidth;
		}
		public void _setStrokeWidth(double? value)
		{
			_strokeWidth = value;
		}
		public string _getStrokeDasharray()
		{
			return _strokeDasharray;
		}
		public void _setStrokeDasharray(string value)
		{
			_strokeDasharray = value;
		}
		public IColorOption _getFill()
		{
			return _fill;
		}
		public void _setFill(IColorOption value)
		{
			_fill = value;
		}
		/// <summary>
		/// Fields are reset to null before LoadOptions, so anything LoadOptions does not assign
		/// stays unset.
		/// </summary>
		public StyleOption(System.Text.Json.JsonElement? json = null, bool? strict = null) : base(null, strict)
		{
			_fillOpacity = null;
			_strokeOpacity = null;
			_stroke = null;
			_strokeWidth = null;
			_strokeDasharray = null;
			_fill = null;
			if(json != null)
			{
				OptionHelper.LoadOptions(this, json, strict);
			}
		}
	}
}
