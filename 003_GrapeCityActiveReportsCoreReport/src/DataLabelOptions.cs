/*
 * Defines three chart option classes that hold data-label, spacing and marker settings in private
 * fields behind properties. Attributes on those properties name a value converter and, for some, a
 * validator. Each constructor passes no defaults to the base constructor and first resets its own
 * fields. Only then does it hand any supplied JSON element to OptionHelper.LoadOptions, so loaded
 * values overwrite the resets. Style-typed properties swap in a fresh style object instead of
 * holding null, and numeric spacing and marker sizes are run through a validator whose result is
 * what gets stored.
 */
using System;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Data-label settings: an optional width and angle, a text string and a text style, plus the
    /// annotation members reached through _copy.
    /// </summary>
    internal class DataLabelOptions : Annotation2, IAnnotationItem, IAnnotation2, ConditionOption, IChartOption
    {
        #region public Double? width
        /// <summary>
        /// Null means no width is set; unlike the marker sizes below, no validator runs and no
        /// fallback value replaces null.
        /// </summary>
        private Double? _width;

        [ValueConverter(typeof(NullableDoubleConverter), new Object[] { true })]
        public Double? width
        {
			get
			{
				return _width;
			}
			set
			{
				if (_width != value)
				{
					_width = value;
				}
			}
        }

        #endregion

        #region public Double? angle
        private Double? _angle;

        [ValueConverter(typeof(NullableDoubleConverter), new Object[] { true })]
        public Double? angle
        {
			get
			{
				return _angle;
			}
			set
			{
				if (_angle != value)
				{
					_angle = value;
				}
			}
        }

        #endregion

        #region public TextStyle textStyle
        private TextStyle _textStyle;

        /// <summary>
        /// The converter attribute refers to the style option by the name _TextStyleOption.
        /// </summary>
        [ValueConverter(typeof(ObjectConverter), new Object[] { false, "_TextStyleOption" })]
        public TextStyle textStyle
        {
            get
            {
                // Creates the style lazily on first read, so callers can set properties on
                // textStyle without checking for null first.
                if (_textStyle == null)
                {
                    _textStyle = new TextStyleOptions();
                }
                return _textStyle;
            }
            set
            {
                // A null assignment is ignored and the previous style is kept; together with the
                // lazy getter, reading textStyle does not return null.
                if (value != null)
                {
                    _textStyle = value;
                }
            }
        }

        #endregion

        #region public String text
        private String _text;

        [ValueConverter(typeof(StringConverter), new Object[] { true })]
        public String text
        {
			get
			{
				return _text;
			}
			set
			{
				if (_text != value)
				{
					_text = value;
				}
			}
        }

        #endregion

        /// <summary>
        /// The base constructor always receives no defaults, so this class applies _defaultValues
        /// itself, after its own fields are reset.
        /// </summary>
        public DataLabelOptions(Nullable<JsonElement> _defaultValues = default(Nullable<JsonElement>), Nullable<Boolean> _setDefault = default(Nullable<Boolean>)) : base(default(Nullable<JsonElement>), _setDefault)
        {
            // The field is assigned directly here, while angle and text go through their setters;
            // for these plain setters the result is the same.
            _width = null;

			angle = null;

			// Goes through the setter, so every new instance starts with its own TextStyleOptions
			// rather than sharing one.
			textStyle = new TextStyleOptions();
            
			text = null;

			// With no JSON element supplied, the object keeps the reset values set above.
			if (_defaultValues != null)
            {
                OptionHelper.LoadOptions<DataLabelOptions>(this, _defaultValues, _setDefault);
            }
        }

        /// <summary>
        /// Hides the base _copy and copies each annotation member from another item through the
        /// setters, so any setter rules apply to the copied values.
        /// </summary>
        public new void _copy(IAnnotationItem _defaultValues)
        {
            // A null source leaves every current value untouched.
            if (_defaultValues == null)
            {
                return;
            }
            offset = _defaultValues.offset;
            position = _defaultValues.position;
            placement = _defaultValues.placement;
            rules = _defaultValues.rules;
            pointPath = _defaultValues.pointPath;
            width = _defaultValues.width;
            label = _defaultValues.label;
            text = _defaultValues.text;
            // If the source's textStyle is null, the setter ignores it and the existing style
            // remains.
            textStyle = _defaultValues.textStyle;
            display = _defaultValues.display;
            style = _defaultValues.style;
            type = _defaultValues.type;
            angle = _defaultValues.angle;
        }
    }
	
    /// <summary>
    /// Spacing settings for chart groupings: four non-negative-validated spacing values, a category
    /// text style and a format string.
    /// </summary>
    internal class ChartSpacingOptions : OptionBase, IGroupOptions, IChartOption
    {
        #region public TextStyle categoryStyle
        private TextStyle _categoryStyle;

        [ValueConverter(typeof(ObjectConverter), new Object[] { false, "_TextStyleOption" })]
        public TextStyle categoryStyle
        {
            get
            {
                return _categoryStyle;
            }
            set
            {
                if (_categoryStyle != value)
                {
                    // Assigning null stores a new TextStyleOptions instead, so once the setter has
                    // run, categoryStyle is not null.
                    if (value == null)
                    {
                        value = new TextStyleOptions();
                    }
                    _categoryStyle = value;
                }
            }
        }

        #endregion

        #region public Double symbolSpace
        private Double _symbolSpace;

        /// <summary>
        /// The converter and validator attributes carry the same arguments as the validator built
        /// in the setter.
        /// </summary>
        [ValueConverter(typeof(NullableDoubleConverter), new Object[] { true, 0 })]
		[Validator(typeof(DoubleValidator), new Object[] { true, 0, null, true })]
        public Double symbolSpace
        {
			get
			{
				return _symbolSpace;
			}
			set
			{
				// The validator's return value replaces the argument, so whatever it yields for an
				// out-of-range input is what gets stored, not the raw value.
				value = new DoubleValidator(true, 0, null, true, false).validate(value, "@rdl-data/*[local-name() = \u0027DataCategoryGroupings\u0027]/*[local-name() = \u0027CategoryGroupExpressionsCollection\u0027]/*[local-name() = \u0027CategoryGroupExpressions\u0027][1]/*[local-name() = \u0027Value\u0027]/decimal", this);
                if (_symbolSpace != value)
                {
                    _symbolSpace = value;
                }
			}
        }

        #endregion

        #region public Double seriesSpace
        private Double _seriesSpace;

        [ValueConverter(typeof(NullableDoubleConverter), new Object[] { true, 0 })]
		[Validator(typeof(DoubleValidator), new Object[] { true, 0, null, true })]
        public Double seriesSpace
        {
			get
			{
				return _seriesSpace;
			}
			set
			{
				// Same validate-then-store sequence as symbolSpace, with a different path string
				// passed to the validator.
				value = new DoubleValidator(true, 0, null, true, false).validate(value, "@rdl-data/*[local-name() = \u0027DataSeriesGroupings\u0027]/*[local-name() = \u0027CategoryGroupExpressionsCollection\u0027]/*[local-name() = \u0027CategoryGroupExpressions\u0027][1]/*[local-name() = \u0027Value\u0027]/decimal", this);
                if (_seriesSpace != value)
                {
                    _seriesSpace = value;
                }
			}
        }

        #endregion

        #region public Double categorySpace
        private Double _categorySpace;

        [ValueConverter(typeof(NullableDoubleConverter), new Object[] { true, 0 })]
		[Validator(typeof(DoubleValidator), new Object[] { true, 0, null, true })]
        public Double categorySpace
        {
			get
			{
				return _categorySpace;
			}
			set
			{
				// Same validate-then-store sequence, again with its own path string.
				value = new DoubleValidator(true, 0, null, true, false).validate(value, "@rdl-data/*[local-name() = \u0027NonDataCategoryGroupings\u0027]/*[local-name() = \u0027CategoryGroupExpressionsCollection\u0027]/*[local-name() = \u0027CategoryGroupExpressions\u0027][1]/*[local-name() = \u0027Value\u0027]/decimal", this);
                if (_categorySpace != value)
                {
                    _categorySpace = value;
                }
			}
        }

        #endregion

        #region public Double dimensionSpace
        private Double _dimensionSpace;

        [ValueConverter(typeof(NullableDoubleConverter), new Object[] { true, 0 })]
		[Validator(typeof(DoubleValidator), new Object[] { true, 0, null, true })]
        public Double dimensionSpace
        {
			get
			{
				return _dimensionSpace;
			}
			set
			{
				// Same validate-then-store sequence as the other three spacing properties.
				value = new DoubleValidator(true, 0, null, true, false).validate(value, "@rdl-data/*[local-name() = \u0027NonDataSeriesGroupings\u0027]/*[local-name() = \u0027CategoryGroupExpressionsCollection\u0027]/*[local-name() = \u0027CategoryGroupExpressions\u0027][1]/*[local-name() = \u0027Value\u0027]/decimal", this);
                if (_dimensionSpace != value)
                {
                    _dimensionSpace = value;
                }
			}
        }

        #endregion

        #region public String format
        private String _format;

        [ValueConverter(typeof(StringConverter), new Object[] { true })]
        public String format
        {
			get
			{
				return _format;
			}
			set
			{
				if (_format != value)
				{
					_format = value;
				}
			}
        }

        #endregion

        /// <summary>
        /// The fields are reset before loading, so values in _defaultValues win over these zeros.
        /// </summary>
        public ChartSpacingOptions(Nullable<JsonElement> _defaultValues = default(Nullable<JsonElement>), Nullable<Boolean> _setDefault = default(Nullable<Boolean>)) : base(default(Nullable<JsonElement>), _setDefault)
        {
            // Assigned to the field directly, bypassing the setter's null replacement, so
            // categoryStyle reads as null until it is assigned or loaded.
            _categoryStyle = null;

			// Goes through the setter, so the validator also runs on the initial zero.
			symbolSpace = 0D;

			seriesSpace = 0D;

			categorySpace = 0D;

			dimensionSpace = 0D;

			format = null;
			if (_defaultValues != null)
            {
                OptionHelper.LoadOptions<ChartSpacingOptions>(this, _defaultValues, _setDefault);
            }
        }
    }

    /// <summary>
    /// Marker settings: height and width with a 30 fallback, a background style and a shape name.
    /// </summary>
    internal class MarkerOptions2 : OptionBase, IMarkerOptions, IChartOption
    {
        #region public Double? height
        private Double? _height;

        [ValueConverter(typeof(NullableDoubleConverter), new Object[] { true })]
		[Validator(typeof(NullableDoubleValidator), new Object[] { true, 0, null, true })]
        public Double? height
        {
			get
			{
				return _height;
			}
			set
			{
				// The nullable validator's result is stored in place of the argument before the
				// comparison.
				value = new NullableDoubleValidator(true, 0, null, true, false, false, false).validate(value, "@rdl-data/*[local-name() = \u0027Image\u0027]/*[local-name() = \u0027Source\u0027]/*[local-name() = \u0027Embedded\u0027]/string", this);
                if (_height != value)
                {
                    _height = value;
                }
				// A null height falls back to 30. For example, height = null stores 30, while
				// height = 12 stores 12 if the validator returns it unchanged.
				if (!_height.HasValue)
                {
                    _height = 30D;
                }
			}
        }

        #endregion

        #region public Double? width
        private Double? _width;

        [ValueConverter(typeof(NullableDoubleConverter), new Object[] { true })]
		[Validator(typeof(NullableDoubleValidator), new Object[] { true, 0, null, true })]
        public Double? width
        {
			get
			{
				return _width;
			}
			set
			{
				value = new NullableDoubleValidator(true, 0, null, true, false, false, false).validate(value, "@rdl-data/*[local-name() = \u0027Image\u0027]/*[local-name() = \u0027Source\u0027]/*[local-name() = \u0027MIMEType\u0027]/string", this);
                if (_width != value)
                {
                    _width = value;
                }
				// Same fallback as height: a null width becomes 30 after validation.
				if (!_width.HasValue)
                {
                    _width = 30D;
                }
			}
        }

        #endregion

        #region public BackgroundStyle style
        private BackgroundStyle _style;

        /// <summary>
        /// The converter attribute for style carries an ErrorCode.StyleRequired argument along with
        /// the _StyleOption name.
        /// </summary>
        [ValueConverter(typeof(ObjectConverter), new Object[] { true, "_StyleOption", false, false, GrapeCity.DataVisualization.Chart.ErrorCode.StyleRequired })]
        public BackgroundStyle style
        {
            get
            {
                // Creates a StyleOption lazily on first read, so style is not returned as null.
                if (_style == null)
                {
                    _style = new StyleOption();
                }
                return _style;
            }
            set
            {
                // Null assignments are dropped, keeping the current style.
                if (value != null)
                {
                    _style = value;
                }
            }
        }

        #endregion

        #region public String shape
        private String _shape;

        [ValueConverter(typeof(StringConverter), new Object[] { true })]
        public String shape
        {
			get
			{
				return _shape;
			}
			set
			{
				if (_shape != value)
				{
					_shape = value;
				}
			}
        }

        #endregion

        /// <summary>
        /// Sets the 30 defaults on the fields directly, so the validator does not run for them at
        /// construction.
        /// </summary>
        public MarkerOptions2(Nullable<JsonElement> _defaultValues = default(Nullable<JsonElement>), Nullable<Boolean> _setDefault = default(Nullable<Boolean>)) : base(default(Nullable<JsonElement>), _setDefault)
        {
            _height = 30D;

			_width = 30D;
            
			// Left null here, but the getter creates a StyleOption on the first read.
			_style = null;

			shape = null;
            // Loading runs after the resets, so sizes, style and shape from _defaultValues replace
            // the defaults above.
            if (_defaultValues != null)
            {
                OptionHelper.LoadOptions<MarkerOptions2>(this, _defaultValues, _setDefault);
            }
        }
    }
}
