/*
 * Holds the style of a chart series and its marker symbol: opacities, colors, stroke width and
 * dash patterns, symbol shape and size, and corner radius. Most property setters run a validator
 * and store what it returns. Attributes name the converter and validator used for each option. The
 * _get/_set pairs at the end read and write the backing fields directly, with no checks. The
 * constructor resets every field and then, if it is given a JSON element, loads options from it
 * through OptionHelper.LoadOptions.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Each option is null after construction, which means unset, and no property here supplies a
    /// fallback value of its own.
    /// </summary>
    internal class SeriesStyle : OptionBase, IMarkerStyle, IChartOption, IMarkerProperties
    {
        /// <summary>
        /// This backing field takes range-checked writes through fillOpacity, while writes through
        /// _setFillOpacity are stored unchecked.
        /// </summary>
        private double? _fillOpacity;

        private double? _strokeOpacity;

        /// <summary>

        /// The opacity to fill the area.

        /// </summary>

        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true })]
        [Validator(typeof(NullableDoubleValidator), new object[] { false, 0, 1, true })]
        public double? fillOpacity
        {
            get => _fillOpacity;
            // These validator arguments match the attribute above (false, 0, 1, true) and add
            // three false flags, so the attribute and this call must be kept in step when changing
            // the range.
            set => _fillOpacity = new NullableDoubleValidator(false, 0, 1, true, false, false, false)
                .validate(value, AxisConstants.JsonKeys.fillOpacity, this);
        }

        /// <summary>

        /// The opacity to stroke the shape.

        /// </summary>

        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true })]
        [Validator(typeof(NullableDoubleValidator), new object[] { false, 0, 1, true })]
        public double? strokeOpacity
        {
            get => _strokeOpacity;
            // This setter uses the same 0 to 1 validator as fillOpacity, but passes the
            // strokeOpacity JSON key.
            set => _strokeOpacity = new NullableDoubleValidator(false, 0, 1, true, false, false, false)
                .validate(value, AxisConstants.JsonKeys.strokeOpacity, this);
        }

        /// <summary>
        /// The setter's test "is null || != value" assigns whenever the field is unset or differs,
        /// so an equal value keeps the existing instance; the same pattern recurs for every color
        /// option.
        /// </summary>
        private IColorOption _fill;

        /// <summary>

        /// The color to fill the area.

        /// </summary>

        [ValueConverter(typeof(ColorOptionConverter), new object[] { true })]
        public IColorOption Fill { get => _fill; set { if (_fill is null || _fill != value) _fill = value; } }

        /// <summary>
        /// Unlike the other options, backgroundColor has no summary, only the color converter and
        /// no validator.
        /// </summary>
        private IColorOption _backgroundColor;

        [ValueConverter(typeof(ColorOptionConverter), new object[] { true })]
        public IColorOption backgroundColor { get => _backgroundColor; set { if (_backgroundColor is null || _backgroundColor != value) _backgroundColor = value; } }

        /// <summary>
        /// This color has no validator either, so any IColorOption, including null, is stored.
        /// </summary>
        private IColorOption _stroke;

        /// <summary>

        /// The color to stroke the area.

        /// </summary>

        [ValueConverter(typeof(ColorOptionConverter), new object[] { true })]
        public IColorOption stroke { get => _stroke; set { if (_stroke is null || _stroke != value) _stroke = value; } }

        /// <summary>
        /// The stroke width here is an IMargins read through PaddingConverter2 with a false flag,
        /// not a number like symbolStrokeWidth, and it is stored unvalidated.
        /// </summary>
        private IMargins _strokeWidth;

        /// <summary>

        /// The width of stroke.

        /// </summary>

        [ValueConverter(typeof(PaddingConverter2), new object[] { false })]
        public IMargins strokeWidth { get => _strokeWidth; set { if (_strokeWidth != value) _strokeWidth = value; } }

        /// <summary>
        /// The setter first passes the value through PatternStringValidator and then stores the
        /// string it returns, so the stored value can differ from the one assigned.
        /// </summary>
        private string _strokeDasharray;

        /// <summary>

        /// The pattern of stroke dashes and gaps.

        /// </summary>

        [ValueConverter(typeof(StringConverter), new object[] { true })]
        [Validator(typeof(PatternStringValidator), new object[] { false })]
        public string strokeDasharray { get => _strokeDasharray; set { value = new PatternStringValidator(false).validate(value, AxisConstants.JsonKeys.strokeDasharray, this); if (_strokeDasharray != value) _strokeDasharray = value; } }

        /// <summary>
        /// The symbol shape is stored without validation, so any string, including null, is kept.
        /// </summary>
        private string _symbolShape;

        /// <summary>

        /// The shape of symbol.

        /// </summary>

        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string symbolShape { get => _symbolShape; set { if (_symbolShape != value) _symbolShape = value; } }

        /// <summary>
        /// This opacity uses the same 0 to 1 validator arguments as fillOpacity.
        /// </summary>
        private double? _symbolOpacity;

        /// <summary>

        /// The opacity to fill the symbol.

        /// </summary>

        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true })]
        [Validator(typeof(NullableDoubleValidator), new object[] { false, 0, 1, true })]
        public double? symbolOpacity
        {
            get => _symbolOpacity;
            set => _symbolOpacity = new NullableDoubleValidator(false, 0, 1, true, false, false, false)
                .validate(value, AxisConstants.JsonKeys.symbolOpacity, this);
        }

        /// <summary>
        /// Its range check is the same as symbolOpacity's, keyed by symbolStrokeOpacity.
        /// </summary>
        private double? _symbolStrokeOpacity;

        /// <summary>

        /// The opacity to stroke the symbol.

        /// </summary>

        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true })]
        [Validator(typeof(NullableDoubleValidator), new object[] { false, 0, 1, true })]
        public double? symbolStrokeOpacity
        {
            get => _symbolStrokeOpacity;
            set => _symbolStrokeOpacity = new NullableDoubleValidator(false, 0, 1, true, false, false, false)
                .validate(value, AxisConstants.JsonKeys.symbolStrokeOpacity, this);
        }

        /// <summary>
        /// The symbol fill color follows the same change-check pattern as Fill, with no validator.
        /// </summary>
        private IColorOption _symbolFill;

        /// <summary>

        /// The color to fill the symbol.

        /// </summary>

        [ValueConverter(typeof(ColorOptionConverter), new object[] { true })]
        public IColorOption symbolFill { get => _symbolFill; set { if (_symbolFill is null || _symbolFill != value) _symbolFill = value; } }

        private IColorOption _symbolStroke;

        /// <summary>

        /// The color to stroke the symbol.

        /// </summary>

        [ValueConverter(typeof(ColorOptionConverter), new object[] { true })]
        public IColorOption symbolStroke { get => _symbolStroke; set { if (_symbolStroke is null || _symbolStroke != value) _symbolStroke = value; } }

        /// <summary>
        /// The validator gets 0 and null where the opacity setters pass 0 and 1, and the attribute
        /// repeats those arguments.
        /// </summary>
        private double? _symbolStrokeWidth;

        /// <summary>

        /// The width of stroke for symbol.

        /// </summary>

        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true })]
        [Validator(typeof(NullableDoubleValidator), new object[] { false, 0, null, true })]
        public double? symbolStrokeWidth
        {
            get => _symbolStrokeWidth;
            set => _symbolStrokeWidth = new NullableDoubleValidator(false, 0, null, true, false, false, false)
                .validate(value, AxisConstants.JsonKeys.symbolStrokeWidth, this);
        }

        /// <summary>
        /// This is validated like strokeDasharray, storing whatever PatternStringValidator returns,
        /// and is keyed by symbolStrokeDasharray.
        /// </summary>
        private string _symbolStrokeDasharray;

        /// <summary>

        /// The pattern of stroke dashes and gaps to stroke line of the symbol.

        /// </summary>

        [ValueConverter(typeof(StringConverter), new object[] { true })]
        [Validator(typeof(PatternStringValidator), new object[] { false })]
        public string symbolStrokeDasharray { get => _symbolStrokeDasharray; set { value = new PatternStringValidator(false).validate(value, AxisConstants.JsonKeys.symbolStrokeDasharray, this); if (_symbolStrokeDasharray != value) _symbolStrokeDasharray = value; } }

        /// <summary>
        /// It uses the same validator arguments as symbolStrokeWidth, 0 and null, keyed by
        /// symbolSize.
        /// </summary>
        private double? _symbolSize;

        /// <summary>

        /// The size of symbol.

        /// </summary>

        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true })]
        [Validator(typeof(NullableDoubleValidator), new object[] { false, 0, null, true })]
        public double? symbolSize { get => _symbolSize; set => _symbolSize = new NullableDoubleValidator(false, 0, null, true, false, false, false).validate(value, AxisConstants.JsonKeys.symbolSize, this); }

        /// <summary>
        /// Corner radius is read through BorderRadiusJsonConverter and stored without a validator.
        /// </summary>
        private ICornerRadius _borderRadius;

        [ValueConverter(typeof(BorderRadiusJsonConverter), new object[] { false })]
        public ICornerRadius borderRadius { get => _borderRadius; set { if (_borderRadius != value) _borderRadius = value; } }


        #region JSON constructors and serializers
        /// <summary>
        /// Base receives null instead of baseElem, so loading happens here. The fields are reset
        /// first, so nothing LoadOptions sets is overwritten afterwards. With no element, every
        /// option stays null.
        /// </summary>
        public SeriesStyle(JsonElement? baseElem = default, bool? strictMode = default) : base(null, strictMode)
        {
            _fillOpacity = default;
            _strokeOpacity = default;
            _fill = default;
            _backgroundColor = default;
            _stroke = default;
            _strokeWidth = default;
            _strokeDasharray = default;
            _symbolShape = default;
            _symbolOpacity = default;
            _symbolStrokeOpacity = default;
            _symbolFill = default;
            _symbolStroke = default;
            _symbolStrokeWidth = default;
            _symbolStrokeDasharray = default;
            _symbolSize = default;
            _borderRadius = default;
            if (baseElem != null) OptionHelper.LoadOptions<SeriesStyle>(this, baseElem, strictMode);
        }

        /// <summary>
        /// Each _get/_set pair reaches the backing field directly and skips the property's
        /// validator; for example, 1.5 passed to _setFillOpacity is stored as is, with no range
        /// check.
        /// </summary>
        public double? _getFillOpacity() => _fillOpacity;

        public void _setFillOpacity(double? value) => _fillOpacity = value;

        public double? _getStrokeOpacity() => _strokeOpacity;

        public void _setStrokeOpacity(double? value) => _strokeOpacity = value;

        public IColorOption _getFill() => _fill;

        public void _setFill(IColorOption value) => _fill = value;

        public IColorOption _getBackgroundColor() => _backgroundColor;

        public void _setBackgroundColor(IColorOption value) => _backgroundColor = value;

        public IColorOption _getStroke() => _stroke;

        public void _setStroke(IColorOption value) => _stroke = value;

        /// <summary>
        /// These accessors hold the IMargins stroke width, not a double, which matches the
        /// property's type.
        /// </summary>
        public IMargins _getStrokeWidth() => _strokeWidth;

        public void _setStrokeWidth(IMargins value) => _strokeWidth = value;

        public string _getStrokeDasharray() => _strokeDasharray;

        public void _setStrokeDasharray(string value) => _strokeDasharray = value;

        public string _getSymbolShape() => _symbolShape;

        public void _setSymbolShape(string value) => _symbolShape = value;

        public double? _getSymbolOpacity() => _symbolOpacity;

        public void _setSymbolOpacity(double? value) => _symbolOpacity = value;

        public double? _getSymbolStrokeOpacity() => _symbolStrokeOpacity;

        public void _setSymbolStrokeOpacity(double? value) => _symbolStrokeOpacity = value;

        public IColorOption _getSymbolFill() => _symbolFill;

        public void _setSymbolFill(IColorOption value) => _symbolFill = value;

        public IColorOption _getSymbolStroke() => _symbolStroke;

        public void _setSymbolStroke(IColorOption value) => _symbolStroke = value;

        public double? _getSymbolStrokeWidth() => _symbolStrokeWidth;

        public void _setSymbolStrokeWidth(double? value) => _symbolStrokeWidth = value;

        public string _getSymbolStrokeDasharray() => _symbolStrokeDasharray;

        public void _setSymbolStrokeDasharray(string value) => _symbolStrokeDasharray = value;

        public double? _getSymbolSize() => _symbolSize;

        public void _setSymbolSize(double? value) => _symbolSize = value;

        /// <summary>
        /// This is the last accessor pair. A new option needs a field, a property with its
        /// attributes, a reset in the constructor and a pair here.
        /// </summary>
        public ICornerRadius _getBorderRadius() => _borderRadius;

        public void _setBorderRadius(ICornerRadius value) => _borderRadius = value;

        #endregion
    }
}
