/*
 * Holds option objects for chart drawing: path shapes (size, rotation, fill rule, line caps and
 * joins), pattern items that pair content with a fill/stroke style, color patterns made of a base
 * color and pattern items, marker symbol settings, value-range color mapping, and grid row and
 * column sizes. Each constructor first writes defaults straight into the backing fields and only
 * then, if a JSON element was passed, calls OptionHelper.LoadOptions with the strict flag, so
 * loaded values land on top of the defaults. The base constructors always get an empty JSON
 * element, so the derived constructor does the loading, after its defaults are in place. Setters
 * that carry a Validator attribute pass the incoming value through that validator and store what
 * it returns.
 */
using GrapeCity.DataVisualization.Options;
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Options for a path annotation: a list of path strings drawn within a width by height box,
    /// with an optional rotation, a fill rule, and stroke cap and join settings.
    /// </summary>
    internal class PathStyleOptions : Annotation2, IPathsAnnotationOption, IAnnotation2, ConditionOption, IChartOption {
        
        /// <summary>
        /// The type name is fixed per instance: the getter returns typeName, assigned in the
        /// constructor, and the setter discards whatever it is given, so assigning this property
        /// changes nothing.
        /// </summary>
        [ValueConverter(typeof(StringConverter), new object[] {
                    true})]
        /// <summary>
        /// Specifies the type of path style.
        /// </summary>
        public override string type {
            get {
                return typeName;
            }
            set {
            }
        }
        
        private double _width;
        
        [ValueConverter(typeof(NullableDoubleConverter), new object[] {
                    true,
                    0})]
        /// <summary>
        /// The overall width of the path data.
        /// </summary>
        public double width {
            get {
                return _width;
            }
            set {
                // The equality guard only skips redundant writes; any other value, including
                // negatives or zero, is stored as given, and NaN never equals itself, so assigning
                // NaN always writes.
                if (_width != value) {
                    _width = value;
                }
            }
        }
        
        private double _height;
        
        [ValueConverter(typeof(NullableDoubleConverter), new object[] {
                    true,
                    0})]
        /// <summary>
        /// The overall height of the path data.
        /// </summary>
        public double height {
            get {
                return _height;
            }
            set {
                if (_height != value) {
                    _height = value;
                }
            }
        }
        
        private System.Nullable<double> _angle;
        
        [ValueConverter(typeof(NullableDoubleConverter), new object[] {
                    true})]
        /// <summary>
        /// The rotation angle.
        /// </summary>
        public System.Nullable<double> angle {
            get {
                return _angle;
            }
            set {
                System.Nullable<double> current = _angle;
                // Two nullables count as equal only when both HasValue and the underlying value
                // match; for example, going from null to 0 gives GetValueOrDefault of 0 on both
                // sides, but HasValue differs, so the new 0 is stored.
                if (!(current.GetValueOrDefault() == value.GetValueOrDefault() & current.HasValue == value.HasValue)) {
                    _angle = value;
                }
            }
        }
        
        private System.Collections.Generic.List<string> _path;
        
        [ValueConverter(typeof(DynamicJsonConverter), new object[] {
                    false, "string"})]
        /// <summary>
        /// The path data.
        /// </summary>
        public System.Collections.Generic.List<string> path {
            get {
                return _path;
            }
            set {
                // The field is reset to a new empty list before the null check, so assigning null
                // leaves an empty list rather than null, while a non-null list is kept by
                // reference and later changes to the caller's list show through here.
                _path = new System.Collections.Generic.List<string>();
                if ((value != null)) {
                    _path = value;
                }
            }
        }
        
        private PathFillType _fillType;
        
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] {
                    true, typeof(PathFillType), GrapeCity.DataVisualization.Options.PathFillType.Nonzero})]
        /// <summary>
        /// Specifies the algorithm to use to determine whether a point is inside a shape.
        /// </summary>
        public GrapeCity.DataVisualization.Options.PathFillType fillType {
            get {
                return _fillType;
            }
            set {
                if (_fillType != value) {
                    _fillType = value;
                }
            }
        }
        
        private string _join;
        
        [ValueConverter(typeof(StringConverter), new object[] {
                    true})]
        public string join {
            get {
                return _join;
            }
            set {
                if ((_join != value)) {
                    _join = value;
                }
            }
        }
        
        private GrapeCity.DataVisualization.Options.LineCap _lineCap;
        
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] {
                    true, typeof(LineCap), GrapeCity.DataVisualization.Options.LineCap.Butt})]
        public GrapeCity.DataVisualization.Options.LineCap lineCap {
            get {
                return _lineCap;
            }
            set {
                if ((_lineCap != value)) {
                    _lineCap = value;
                }
            }
        }
        
        private GrapeCity.DataVisualization.Options.LineJoin _lineJoin;

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] {
                    true, typeof(LineJoin), GrapeCity.DataVisualization.Options.LineJoin.Miter})]
        public GrapeCity.DataVisualization.Options.LineJoin lineJoin {
            get {
                return _lineJoin;
            }
            set {
                if ((_lineJoin != value)) {
                    _lineJoin = value;
                }
            }
        }
        
        /// <summary>
        /// The json argument is not forwarded to the base, which always receives an empty element;
        /// loading is deferred to the end of this constructor so that it runs after the defaults
        /// below are set.
        /// </summary>
        public PathStyleOptions(System.Nullable<JsonElement> json = new System.Nullable<JsonElement>(), System.Nullable<bool> strict = new System.Nullable<bool>())
                    : 
                base(new System.Nullable<JsonElement>(), strict)
        {
            // The type name comes from a text resource; the type property reports it and ignores
            // assignments.
            typeName = TextResources.DecodeText("", 59525);
            // The enum defaults are made by casting integers fetched from
            // ChartDataLoader.GetIntValue rather than by naming enum members.
            _lineCap = (GrapeCity.DataVisualization.Options.LineCap)(ChartDataLoader.GetIntValue(0));
            _lineJoin = (GrapeCity.DataVisualization.Options.LineJoin)(ChartDataLoader.GetIntValue(0));
            _fillType = (GrapeCity.DataVisualization.Options.PathFillType)(ChartDataLoader.GetIntValue(0));
            _width = ChartDataLoader.GetDoubleValue(0);
            _height = ChartDataLoader.GetDoubleValue(0);
            _angle = default(System.Nullable<double>);
            // Starting with an empty list means readers of path see an empty list, not null, when
            // no JSON is loaded.
            _path = new System.Collections.Generic.List<string>();
            _join = null;
            // Without JSON the instance keeps exactly the defaults above; with JSON, LoadOptions
            // fills in from it using the strict flag.
            if (json.HasValue) {
                OptionHelper.LoadOptions<PathStyleOptions>(this, json, strict);
            }
        }
    }
    
    /// <summary>
    /// One pattern item, pairing a content string with a BackgroundStyle used for its fill and
    /// stroke.
    /// </summary>
    internal class PatternStyleOptions : OptionBase, global::IPatternItem, IChartOption {
        
        [ValueConverter(typeof(ObjectConverter), new object[] {
                    true, "_StyleOption", false, false, GrapeCity.DataVisualization.Chart.ErrorCode.StyleRequired}), Validator(typeof(FillStrokeValidator), new object[] {
                    true})]
        public BackgroundStyle style {
            get {
                return _style;
            }
            set {
                // The validator's result, not the raw input, is what gets compared and stored, so
                // the validator may adjust or replace the value; its flag comes from
                // GetIntValue(1), unlike the content setter below, which uses GetIntValue(0).
                value = new FillStrokeValidator(ChartDataLoader.GetIntValue(1) != 0).validate(value, TextResources.DecodeText("", 58395), this);
                if ((_style != value)) {
                    _style = value;
                }
            }
        }
        
        private BackgroundStyle _style;
        
        [ValueConverter(typeof(StringConverter), new object[] {
                    false}), Validator(typeof(PathPatternValidator), new object[] {
                    false})]
        /// <summary>
        /// The pattern data represented as string.
        /// </summary>
        public string content {
            get {
                return _content;
            }
            set {
                // As with style, content passes through PathPatternValidator first, and its return
                // value is what the field receives.
                value = new PathPatternValidator(ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 60303), this);
                if ((_content != value)) {
                    _content = value;
                }
            }
        }
        
        private string _content;
        
        public PatternStyleOptions(System.Nullable<JsonElement> json = new System.Nullable<JsonElement>(), System.Nullable<bool> strictMode = new System.Nullable<bool>())
                    : 
                base(new System.Nullable<JsonElement>(), strictMode)
        {
            // The default content is built from a list in
            // ExcelPatternTable.defaultExcelPattern.pattern, looked up by a resource-string key,
            // whose strings are joined with a resource-string separator and prefixed with another
            // resource string.
            _content = ((TextResources.DecodeText("", 57998) + ArrayExtensions.Join<string>(DictionaryExtensions.GetOrDefault<string, System.Collections.Generic.List<string>>(ExcelPatternTable.defaultExcelPattern.pattern, TextResources.DecodeText("", 59198)), TextResources.DecodeText("", 62217))));
            // No style by default; it stays null until assigned or loaded from JSON.
            _style = null;
            if (json.HasValue) {
                OptionHelper.LoadOptions<PatternStyleOptions>(this, json, strictMode);
            }
        }
    }
    
    internal partial class ColorPatternOptions : OptionBase, PatternFill2, IColorOption, IChartOption {
        
        /// <summary>
        /// Backing field for color; the setter never leaves it null, since a null input is replaced
        /// with a CSS-built color.
        /// </summary>
        private IColorOption _color;
        
        /// <summary>
        /// The type is constant: the getter always casts GetIntValue(14) to ColorOptionType, and
        /// the setter discards its argument.
        /// </summary>
        public GrapeCity.DataVisualization.Options.ColorOptionType type {
            get {
                return (GrapeCity.DataVisualization.Options.ColorOptionType)ChartDataLoader.GetIntValue(14);
            }
            set {
            }
        }
        
        [ValueConverter(typeof(ColorOptionConverter), new object[] {
                    true})]
        public IColorOption color {
            get {
                return _color;
            }
            set {
                // The outer test passes whenever no color is stored yet or the new value differs;
                // for example, assigning null over an existing color passes it, and the else
                // branch stores a color parsed from a CSS resource string instead of null.
                if ((_color == null) || (_color != value)) {
                    if ((value != null)) {
                        _color = value;
                    }
                    else {
                        _color = ColorOptionFactory._buildCssColorOptionFromCss(TextResources.DecodeText("", 61806));
                    }
                }
                // The check runs after the assignment, so when a ColorPatternOptions is given as
                // the color the field already holds it at the moment ChartException2 is thrown
                // with that value.
                if ((_color is ColorPatternOptions)) {
                    throw new ChartException2((GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(17), new object[] {
                                value});
                }
            }
        }
        
        private System.Collections.Generic.List<global::IPatternItem> _pattern;

        [ValueConverter(typeof(ItemListJsonConverter), new object[] {
                    true, "_PathWithStyleOption"})]
        public System.Collections.Generic.List<global::IPatternItem> pattern {
            get {
                return _pattern;
            }
            set {
                // A null or empty list is never stored: either one becomes a new list holding a
                // single default PatternStyleOptions, and the early return skips the identity
                // check below.
                if (((value == null) 
                            || (value.Count == 0))) {
                    _pattern = new System.Collections.Generic.List<global::IPatternItem>() {
                            new PatternStyleOptions()};
                    return;
                }
                if ((_pattern != value)) {
                    _pattern = value;
                }
            }
        }
    }
    
    /// <summary>
    /// Settings for a chart symbol: its shape name, a list of size dimensions, whether it repeats,
    /// and optional margin and rotation.
    /// </summary>
    internal class MarkerOptions : OptionBase, ISymbolOptions, IChartOption {
        
        private string _symbolShape;
        
        [ValueConverter(typeof(StringConverter), new object[] {
                    true})]
        public string symbolShape {
            get {
                return _symbolShape;
            }
            set {
                if ((_symbolShape != value)) {
                    _symbolShape = value;
                }
            }
        }
        
        private System.Collections.Generic.List<Dimension> _symbolSize;
        
        [ValueConverter(typeof(OptionArrayConverter), new object[] {
                    false}), Validator(typeof(ItemListValidator), new object[] {
                    false, 0, null, 2})]
        /// <summary>
        /// Specifies the base size of the symbol.
        /// </summary>
        public System.Collections.Generic.List<Dimension> symbolSize {
            get {
                return _symbolSize;
            }
            set {
                // The validator is built with arguments that mirror the attribute's (a flag, a
                // number from GetDoubleValue, no value for the third argument, and an int from
                // GetIntValue(3)), and the list it returns is what gets stored.
                value = new ItemListValidator(ChartDataLoader.GetIntValue(0) != 0, new System.Nullable<double>(ChartDataLoader.GetDoubleValue(0)), default(System.Nullable<double>), new System.Nullable<int>(ChartDataLoader.GetIntValue(3))).validate(value, TextResources.DecodeText("", 60793), this);
                if ((_symbolSize != value)) {
                    _symbolSize = value;
                }
            }
        }
        
        private bool _symbolRepeat;
        
        [ValueConverter(typeof(NullableBoolJsonConverter), new object[] {
                    true})]
        /// <summary>
        /// Specifies whether to repeat the symbol.
        /// </summary>
        public bool symbolRepeat {
            get {
                return _symbolRepeat;
            }
            set {
                if ((_symbolRepeat != value)) {
                    _symbolRepeat = value;
                }
            }
        }
        
        private System.Nullable<double> _symbolMargin;
        
        [ValueConverter(typeof(NullableDoubleConverter), new object[] {
                    true})]
        /// <summary>
        /// Specifies the margin of the symbol.
        /// </summary>
        public System.Nullable<double> symbolMargin {
            get {
                return _symbolMargin;
            }
            set {
                System.Nullable<double> current = _symbolMargin;
                // Same nullable comparison as for the path angle: a change between null and a
                // value is stored even when the underlying numbers match.
                if (!(current.GetValueOrDefault() == value.GetValueOrDefault() & current.HasValue == value.HasValue)) {
                    _symbolMargin = value;
                }
            }
        }
        
        private System.Nullable<double> _symbolRotate;

        [ValueConverter(typeof(NullableDoubleConverter), new object[] {
                    true})]
        /// <summary>
        /// Specifies the rotation of the symbol.
        /// </summary>
        public System.Nullable<double> symbolRotate {
            get {
                return _symbolRotate;
            }
            set {
                System.Nullable<double> current = _symbolRotate;
                if (!(current.GetValueOrDefault() == value.GetValueOrDefault() & current.HasValue == value.HasValue)) {
                    _symbolRotate = value;
                }
            }
        }
        
        public MarkerOptions(System.Nullable<JsonElement> json = new System.Nullable<JsonElement>(), System.Nullable<bool> strict = new System.Nullable<bool>())
                    : 
                base(new System.Nullable<JsonElement>(), strict)
        {
            // Unlike most list options in this file, shape and size start as null, so code reading
            // symbolSize must allow for null when no JSON supplies it.
            _symbolShape = null;
            _symbolSize = null;
            // The repeat default is derived from GetIntValue(0) rather than written as a bool
            // literal.
            _symbolRepeat = ChartDataLoader.GetIntValue(0) != 0;
            _symbolMargin = default(System.Nullable<double>);
            _symbolRotate = default(System.Nullable<double>);
            if (json.HasValue) {
                OptionHelper.LoadOptions<MarkerOptions>(this, json, strict);
            }
        }
    }
    
    /// <summary>
    /// Maps value ranges to colors through a list of gradient steps, with a separate color for
    /// values outside every range.
    /// </summary>
    internal class ColorRangeOptions : OptionBase, ColorPolicyOption, IChartOption {
        
        private System.Collections.Generic.List<IColorGradientStep> _ranges;
        
        [ValueConverter(typeof(ItemListJsonConverter2), new object[] {
                    false})]
        /// <summary>
        /// A list of range palette options mapping value ranges to color options.
        /// 
        /// </summary>
        public System.Collections.Generic.List<IColorGradientStep> ranges {
            get {
                return _ranges;
            }
            set {
                // No null guard here: a null list is stored as given, and a non-null list is kept
                // by reference.
                if ((_ranges != value)) {
                    _ranges = value;
                }
            }
        }
        
        private IColorOption _outOfRangeColor;
        
        [ValueConverter(typeof(ColorOptionConverter), new object[] {
                    false}), Validator(typeof(ColorStopsValidator), new object[] {
                    false})]
        /// <summary>
        /// Specifies the color option to use for values that do not map to any range.
        /// 
        /// </summary>
        public IColorOption outOfRangeColor {
            get {
                return _outOfRangeColor;
            }
            set {
                // The color passes through ColorStopsValidator first, and the validated result is
                // what gets compared and stored.
                value = new ColorStopsValidator(ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 58005), this);
                if ((_outOfRangeColor != value)) {
                    _outOfRangeColor = value;
                }
            }
        }
        
        public ColorRangeOptions(System.Nullable<JsonElement> json = new System.Nullable<JsonElement>(), System.Nullable<bool> strict = new System.Nullable<bool>())
                    : 
                base(new System.Nullable<JsonElement>(), strict)
        {
            // Ranges start as an empty list; outOfRangeColor is not set here and stays null unless
            // assigned or loaded.
            _ranges = new System.Collections.Generic.List<IColorGradientStep>();
            if (json.HasValue) {
                OptionHelper.LoadOptions<ColorRangeOptions>(this, json, strict);
            }
        }
    }
    
    /// <summary>
    /// Row heights and column widths for a plot-area grid, each a list of Dimension values.
    /// </summary>
    internal class GridSizeOptions : OptionBase, IPlotAreaLayout, IChartOption {
        
        private System.Collections.Generic.List<Dimension> _rowHeights;
        
        [ValueConverter(typeof(OptionListConverter), new object[] {
                    false}), Validator(typeof(ValueOptionListValidator), new object[] {
                    false})]
        public System.Collections.Generic.List<Dimension> rowHeights {
            get {
                return _rowHeights;
            }
            set {
                // Each assigned list is replaced by the ValueOptionListValidator result before
                // storing; column widths below follow the same path with their own resource-string
                // name.
                value = new ValueOptionListValidator(ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 61507), this);
                if ((_rowHeights != value)) {
                    _rowHeights = value;
                }
            }
        }
        
        private System.Collections.Generic.List<Dimension> _columnWidths;

        [ValueConverter(typeof(OptionListConverter), new object[] {
                    false}), Validator(typeof(ValueOptionListValidator), new object[] {
                    false})]
        public System.Collections.Generic.List<Dimension> columnWidths {
            get {
                return _columnWidths;
            }
            set {
                value = new ValueOptionListValidator(ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 63357), this);
                if ((_columnWidths != value)) {
                    _columnWidths = value;
                }
            }
        }
        
        public GridSizeOptions(System.Nullable<JsonElement> json = new System.Nullable<JsonElement>(), System.Nullable<bool> strict = new System.Nullable<bool>())
                    : 
                base(new System.Nullable<JsonElement>(), strict)
        {
            // Both lists start empty rather than null, so a grid with no JSON has no explicit row
            // or column sizes.
            _columnWidths = new System.Collections.Generic.List<Dimension>();
            _rowHeights = new System.Collections.Generic.List<Dimension>();
            if (json.HasValue) {
                OptionHelper.LoadOptions<GridSizeOptions>(this, json, strict);
            }
        }
    }
}
