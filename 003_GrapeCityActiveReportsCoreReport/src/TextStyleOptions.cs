/*
 * Stores text appearance settings: color, opacity, font size, family, weight and style,
 * decoration, overflow, writing mode and alignment. Each public property first runs its validator,
 * where one is given, and then writes the backing field when the field is null or differs from the
 * new value. The _get and _set method pairs read and write the same fields directly, skipping
 * validation and comparison. The constructor leaves every field null except textDecoration. When
 * JSON is supplied, it then passes the instance to OptionHelper.LoadOptions.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Specifies the text appearance.
    /// </summary>
    internal class TextStyleOptions : OptionBase, TextStyle, IChartOption, IInternalTextStyleOption
    {
        private string color_;
        private double? opacity_;
        private string fontSize_;
        private string fontFamily_;
        private string fontWeight_;
        private FontStyle? fontStyle_;
        /// <summary>
        /// The global:: prefix selects the TextDecorationOptions type in the global namespace.
        /// </summary>
        private global::TextDecorationOptions textDecoration_;
        private TextOverflow? overflow_;
        private TextWritingMode? writingMode_;
        private HAlign? alignment_;

        /// <summary>
        /// Gets or sets the color property of the object.
        /// </summary>
        [ValueConverter(typeof(StringConverter), new object[] { true })]
        [Validator(typeof(ColorValidator), new object[] { true })]
        public string color
        {
            get => color_;
            set
            {
                // Validation runs before the comparison, so what gets stored is whatever
                // ColorValidator returns for this input.
                value = new ColorValidator(true, true, false).validate(value, "color", this);
                // Writes when the current color is null or differs; with a null field even a null
                // value is assigned, which leaves it null.
                if (color_ == null || color_ != value)
                    color_ = value;
            }
        }
        /// <summary>
        /// Specifies the text opacity.
        /// </summary>
        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true })]
        [Validator(typeof(NullableDoubleValidator), new object[] { false, 0, 1, true })]
        public double? opacity
        {
            get => opacity_;
            set
            {
                // The validator is given 0d and 1d, the same numbers as in the Validator
                // attribute, and its result is what the comparison below sees.
                value = new NullableDoubleValidator(false, 0d, 1d, true, false, false, false).validate(value, "opacity", this);
                // Lifted != on double?: with opacity_ 0.5 and value 0.5 the field is not
                // rewritten, while value null is written because null differs from 0.5.
                if (opacity_ == null || opacity_ != value)
                    opacity_ = value;
            }
        }
        /// <summary>
        /// Gets or sets the size of the font.
        /// </summary>
        [ValueConverter(typeof(StringOrNumberJsonConverter), new object[] { true })]
        [Validator(typeof(CssUnitValidator), new object[] { false })]
        public string fontSize
        {
            get => fontSize_;
            set
            {
                // CssUnitValidator is constructed with false here, as in its Validator attribute,
                // unlike the true passed to the color and fontWeight validators.
                value = new CssUnitValidator(false).validate(value, "fontSize", this);
                if (fontSize_ == null || fontSize_ != value)
                    fontSize_ = value;
            }
        }
        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string fontFamily
        {
            get => fontFamily_;
            set
            {
                // No validator is applied to the family name, so any string, including null, is
                // stored.
                if (fontFamily_ == null || fontFamily_ != value)
                    fontFamily_ = value;
            }
        }
        /// <summary>
        /// Gets or sets the weight (or boldness) of the font.
        /// </summary>
        [ValueConverter(typeof(NumberWithSuffixJsonConverter), new object[] { true })]
        [Validator(typeof(FontWeightValidator), new object[] { true })]
        public string fontWeight
        {
            get => fontWeight_;
            set
            {
                // As with color, the FontWeightValidator result replaces the input before the
                // null-or-different check.
                value = new FontWeightValidator(true).validate(value, "fontWeight", this);
                if (fontWeight_ == null || fontWeight_ != value)
                    fontWeight_ = value;
            }
        }
        /// <summary>
        /// Gets or sets if font should be displayed in italic format.
        /// </summary>
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(FontStyle) })]
        public FontStyle? fontStyle
        {
            get => fontStyle_;
            set
            {
                // Enum values compare by value, so the field is written when unset or different.
                if (fontStyle_ == null || fontStyle_ != value)
                    fontStyle_ = value;
            }
        }
        /// <summary>
        /// Gets or sets options for text decoration.
        /// </summary>
        [ValueConverter(typeof(TextDecorationConverter), new object[] { false })]
        public global::TextDecorationOptions textDecoration
        {
            get => textDecoration_;
            set
            {
                // Compared by reference, so the same decoration instance is never reassigned.
                if (!ReferenceEquals(textDecoration_, value))
                    textDecoration_ = value;
            }
        }
        /// <summary>
        /// Gets or sets how overflow content is displayed.
        /// </summary>
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(TextOverflow) })]
        public TextOverflow? overflow
        {
            get => overflow_;
            set
            {
                if (overflow_ == null || overflow_ != value)
                    overflow_ = value;
            }
        }
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(TextWritingMode) })]
        public TextWritingMode? writingMode
        {
            get => writingMode_;
            set
            {
                if (writingMode_ == null || writingMode_ != value)
                    writingMode_ = value;
            }
        }
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(HAlign) })]
        public HAlign? alignment
        {
            get => alignment_;
            set
            {
                if (alignment_ == null || alignment_ != value)
                    alignment_ = value;
            }
        }

        /// <summary>
        /// Direct accessor pair for color_: _setColor skips ColorValidator and the change check and
        /// stores exactly the value given.
        /// </summary>
        public string _getColor()
        {
            return this.color_;
        }
        public void _setColor(string value)
        {
            this.color_ = value;
        }
        /// <summary>
        /// Like the color pair, _setOpacity writes the field without the opacity validator, so no
        /// range check is applied on this path.
        /// </summary>
        public double? _getOpacity()
        {
            return this.opacity_;
        }
        public void _setOpacity(double? value)
        {
            this.opacity_ = value;
        }
        /// <summary>
        /// _setFontSize likewise bypasses CssUnitValidator and stores the string as given.
        /// </summary>
        public string _getFontSize()
        {
            return this.fontSize_;
        }
        public void _setFontSize(string value)
        {
            this.fontSize_ = value;
        }
        public string _getFontFamily()
        {
            return this.fontFamily_;
        }
        public void _setFontFamily(string value)
        {
            this.fontFamily_ = value;
        }
        /// <summary>
        /// _setFontWeight bypasses FontWeightValidator.
        /// </summary>
        public string _getFontWeight()
        {
            return this.fontWeight_;
        }
        public void _setFontWeight(string value)
        {
            this.fontWeight_ = value;
        }
        public FontStyle? _getFontStyle()
        {
            return this.fontStyle_;
        }
        public void _setFontStyle(FontStyle? value)
        {
            this.fontStyle_ = value;
        }
        /// <summary>
        /// The decoration pair exchanges the same object the textDecoration property holds, with no
        /// reference check.
        /// </summary>
        public global::TextDecorationOptions _getTextDecoration()
        {
            return this.textDecoration_;
        }
        public void _setTextDecoration(global::TextDecorationOptions value)
        {
            this.textDecoration_ = value;
        }
        public TextOverflow? _getOverflow()
        {
            return this.overflow_;
        }
        public void _setOverflow(TextOverflow? value)
        {
            this.overflow_ = value;
        }
        public TextWritingMode? _getWritingMode()
        {
            return this.writingMode_;
        }
        public void _setWritingMode(TextWritingMode? value)
        {
            this.writingMode_ = value;
        }
        public HAlign? _getAlignment()
        {
            return this.alignment_;
        }
        public void _setAlignment(HAlign? value)
        {
            this.alignment_ = value;
        }


        public TextStyleOptions(JsonElement? j = null, bool? build = null) : base(null, build)
        {
            color_ = null;
            opacity_ = null;
            fontSize_ = null;
            fontFamily_ = null;
            fontWeight_ = null;
            fontStyle_ = null;
            // Only textDecoration gets a non-null default, a new TextDecorationOptions, so it
            // exists even when no JSON is loaded.
            textDecoration_ = new TextDecorationOptions(null, null);
            overflow_ = null;
            writingMode_ = null;
            alignment_ = null;
            // Loading happens after the defaults so that JSON values replace them; build goes both
            // to the base constructor and to the loader.
            if (j.HasValue)
                OptionHelper.LoadOptions<TextStyleOptions>(this, j, build);
        }
    }
}
