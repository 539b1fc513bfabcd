/*
 * Defines the chart legend option objects: two data transforms, corner radius sets, shape colors,
 * a dimension field and an aggregate field. Each constructor first gives every backing field a
 * default. When a JsonElement is supplied, it then hands itself and the JSON to
 * OptionHelper.LoadOptions. Setters share one pattern: a value is validated or converted first,
 * then stored only when it differs from the current one. Some setters swap null for a default
 * object so the getter never returns null. RadiusOptions2 owns two CornerRadii, and each
 * CornerRadii holds four Dimension values.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// A transform over one named field, with bin steps and an output name. Its constructor fixes
    /// the inherited type to the value ChartDataLoader.GetIntValue(1) returns.
    /// </summary>
    internal class BinTransform : TransformOptions, IBinTransform, DataDefinition, IChartOption
    {
        /// <summary>
        /// Starts null and nothing replaces a null assignment, so callers of bin must allow for
        /// null.
        /// </summary>
        private IBinSteps _bin;

        private string _field;

        private string _outputAs;

[ValueConverter(typeof(StepsJsonConverter), new object[] { false })]
        public IBinSteps bin
        {
            get
            {
                return _bin;
            }
            set
            {
                // Stores whenever the new value is a different reference. The extra null test only
                // lets a null be stored over a null, which leaves the state unchanged.
                if (_bin == null || object.ReferenceEquals(_bin, value) == false)
                {
                    _bin = value;
                }
            }
        }

[ValueConverter(typeof(StringConverter), new object[] { true })]
        public string field
        {
            get
            {
                return _field;
            }
            set
            {
                // The null check sits inside the change test, so null throws only when the current
                // value is non-null. On a fresh instance, where _field is null, assigning null
                // passes silently. After field = "x", assigning null throws ChartException2.
                if (_field != value)
                {
                    if (value == null)
                    {
                        // The error code comes from ChartDataLoader.GetIntValue(16) and no message
                        // arguments are passed.
                        throw new ChartException2((ErrorCode)ChartDataLoader.GetIntValue(16), Array.Empty<object>());
                    }
                    _field = value;
                }
            }
        }

[ValueConverter(typeof(StringConverter), new object[] { true })]
        public string outputAs
        {
            get
            {
                return _outputAs;
            }
            set
            {
                // Same rule as field: null is rejected only when it would replace a non-null
                // output name.
                if (_outputAs != value)
                {
                    if (value == null)
                    {
                        throw new ChartException2((ErrorCode)ChartDataLoader.GetIntValue(16), Array.Empty<object>());
                    }
                    _outputAs = value;
                }
            }
        }

        public BinTransform(JsonElement? json = null, bool? clone = null)
            : base(null, clone)
        {
            _bin = null;
            _field = null;
            _outputAs = null;
            // The transform kind is set before OptionHelper.LoadOptions runs, as
            // CalculateTransform does with GetIntValue(3).
            type = (TransformType)ChartDataLoader.GetIntValue(1);
            
            if (json.HasValue)
            {
                OptionHelper.LoadOptions<BinTransform>(this, json, clone);
            }
        }
    }
    /// <summary>
    /// Horizontal and vertical corner radius sets. Both start as empty CornerRadii, and the setters
    /// keep them non-null.
    /// </summary>
    internal class RadiusOptions2 : OptionBase, ICornerRadius, IChartOption
    {
        private ICornerSet _horizontalRadius;

        private ICornerSet _verticalRadius;
        
[ValueConverter(typeof(CornerJsonConverter), new object[] { false })]
        public ICornerSet horizontalRadius
        {
            get
            {
                return _horizontalRadius;
            }
            set
            {
                // A null is always a different reference from the non-null current set, so null
                // always reaches the replacement below.
                if (object.ReferenceEquals(_horizontalRadius, value) == false)
                {
                    if (value == null)
                    {
                        // Each null assignment installs a fresh CornerRadii whose four corners
                        // default to zero lengths.
                        value = new CornerRadii(null, null);
                    }
                    _horizontalRadius = value;
                }
            }
        }

[ValueConverter(typeof(CornerJsonConverter), new object[] { false })]
        public ICornerSet verticalRadius
        {
            get
            {
                return _verticalRadius;
            }
            set
            {
                if (object.ReferenceEquals(_verticalRadius, value) == false)
                {
                    if (value == null)
                    {
                        value = new CornerRadii(null, null);
                    }
                    _verticalRadius = value;
                }
            }
        }

        public RadiusOptions2(JsonElement? json = null, bool? clone = null)
            : base(null, clone)
        {
            // Each axis gets its own CornerRadii instance, so changing one axis's corners does not
            // affect the other.
            _horizontalRadius = new CornerRadii(null, null);
            _verticalRadius = new CornerRadii(null, null);
            
            if (json.HasValue)
            {
                OptionHelper.LoadOptions<RadiusOptions2>(this, json, clone);
            }
        }
    }
    /// <summary>
    /// Four corner Dimensions, each defaulting to a zero LengthValue. A null from validation resets
    /// a corner to zero, so a getter never returns null.
    /// </summary>
    internal class CornerRadii : OptionBase, ICornerSet, IChartOption
    {
        private Dimension _topLeft;

        private Dimension _topRight;

        private Dimension _bottomRight;

        private Dimension _bottomLeft;
        
[ValueConverter(typeof(ValueOptionTypedJsonConverter), new object[] { false, 0, null, true, false })]
[Validator(typeof(RangeValueValidator), new object[] { false, 0, null })]
        public Dimension topLeft
        {
            get
            {
                return _topLeft;
            }
            set
            {
                // The value first passes through a RangeValueValidator built with the same
                // arguments as the attribute. The validator's result, not the caller's value, is
                // what gets stored or replaced.
                value = new RangeValueValidator(false, 0, null, false, false, false).validate(value, "_Dimensions.topLeft", this);
                // Null resets to a new zero length whose type comes from GetIntValue(14). It
                // returns early, so even a repeated null creates a new object.
                if (value == null)
                {
                    _topLeft = new LengthValue(null, null){type = (ValueOptionType)ChartDataLoader.GetIntValue(14), value = 0};
                    return;
                }
                if (object.ReferenceEquals(_topLeft, value) == false)
                {
                    _topLeft = value;
                }
            }
        }

[ValueConverter(typeof(ValueOptionTypedJsonConverter), new object[] { false, 0, null, true, false })]
[Validator(typeof(RangeValueValidator), new object[] { false, 0, null })]
        public Dimension topRight
        {
            get
            {
                return _topRight;
            }
            set
            {
                // Same validate, null-reset and reference-change sequence as topLeft.
                value = new RangeValueValidator(false, 0, null, false, false, false).validate(value, "_Dimensions.topRight", this);
                if (value == null)
                {
                    _topRight = new LengthValue(null, null){type = (ValueOptionType)ChartDataLoader.GetIntValue(14), value = 0};
                    return;
                }
                if (object.ReferenceEquals(_topRight, value) == false)
                {
                    _topRight = value;
                }
            }
        }

[ValueConverter(typeof(ValueOptionTypedJsonConverter), new object[] { false, 0, null, true, false })]
[Validator(typeof(RangeValueValidator), new object[] { false, 0, null })]
        public Dimension bottomRight
        {
            get
            {
                return _bottomRight;
            }
            set
            {
                // Same sequence as topLeft, for the bottom-right corner.
                value = new RangeValueValidator(false, 0, null, false, false, false).validate(value, "_Dimensions.bottomRight", this);
                if (value == null)
                {
                    _bottomRight = new LengthValue(null, null){type = (ValueOptionType)ChartDataLoader.GetIntValue(14), value = 0};
                    return;
                }
                if (object.ReferenceEquals(_bottomRight, value) == false)
                {
                    _bottomRight = value;
                }
            }
        }

[ValueConverter(typeof(ValueOptionTypedJsonConverter), new object[] { false, 0, null, true, false })]
[Validator(typeof(RangeValueValidator), new object[] { false, 0, null })]
        public Dimension bottomLeft
        {
            get
            {
                return _bottomLeft;
            }
            set
            {
                // Same sequence as topLeft, for the bottom-left corner.
                value = new RangeValueValidator(false, 0, null, false, false, false).validate(value, "_Dimensions.bottomLeft", this);
                if (value == null)
                {
                    _bottomLeft = new LengthValue(null, null){type = (ValueOptionType)ChartDataLoader.GetIntValue(14), value = 0};
                    return;
                }
                if (object.ReferenceEquals(_bottomLeft, value) == false)
                {
                    _bottomLeft = value;
                }
            }
        }

        public CornerRadii(JsonElement? json = null, bool? clone = null)
            : base(null, clone)
        {
            // All four corners get separate LengthValue instances, so one corner's Dimension can
            // be changed without touching another.
            _topLeft = new LengthValue(null, null){type = (ValueOptionType)ChartDataLoader.GetIntValue(14), value = 0};
            _topRight = new LengthValue(null, null){type = (ValueOptionType)ChartDataLoader.GetIntValue(14), value = 0};
            _bottomRight = new LengthValue(null, null){type = (ValueOptionType)ChartDataLoader.GetIntValue(14), value = 0};
            _bottomLeft = new LengthValue(null, null){type = (ValueOptionType)ChartDataLoader.GetIntValue(14), value = 0};
            
            if (json.HasValue)
            {
                OptionHelper.LoadOptions<CornerRadii>(this, json, clone);
            }
        }
    }
    /// <summary>
    /// Background, fill and stroke colors for a shape. Each one passes through ColorOptionValidator
    /// before it is stored, and null is kept as it is.
    /// </summary>
    internal class ShapeStyleOptions : StyleOption, IBackgroundStyle, BackgroundStyle, IChartOption
    {
        private IColorOption _backgroundColor;

        private IColorOption _fill;

        private IColorOption _stroke;
        
[ValueConverter(typeof(ColorOptionConverter), new object[] { true })]
[Validator(typeof(ColorOptionValidator), new object[] { false })]
        public IColorOption backgroundColor
        {
            get
            {
                return _backgroundColor;
            }
            set
            {
                // The validated result replaces the incoming value before the change test.
                value = new ColorOptionValidator(false, false, false, false).validate(value, "_Style.backgroundColor", this);
                // As with BinTransform.bin, the null test only matters when both old and new
                // values are null.
                if (_backgroundColor == null || object.ReferenceEquals(_backgroundColor, value) == false)
                {
                    _backgroundColor = value;
                }
            }
        }

        [ValueConverter(typeof(ColorOptionConverter), new object[] { true })]
        [Validator(typeof(ColorOptionValidator), new object[] { false })]
        public override IColorOption fill
        {
            get
            {
                return _fill;
            }
            set
            {
                value = new ColorOptionValidator(false, false, false, false).validate(value, "_Style.fill", this);
                if (object.ReferenceEquals(_fill, value) == false)
                {
                    _fill = value;
                }
            }
        }

        [ValueConverter(typeof(ColorOptionConverter), new object[] { true })]
        [Validator(typeof(ColorOptionValidator), new object[] { false })]
        public override IColorOption stroke
        {
            get
            {
                return _stroke;
            }
            set
            {
                value = new ColorOptionValidator(false, false, false, false).validate(value, "_Style.stroke", this);
                if (object.ReferenceEquals(_stroke, value) == false)
                {
                    _stroke = value;
                }
            }
        }

        public ShapeStyleOptions(JsonElement? json = null, bool? clone = null)
            : base(null, clone)
        {
            // All three colors start null, so an unset color reads as null and is not replaced by
            // a default.
            _backgroundColor = null;
            _stroke = null;
            _fill = null;
            
            if (json.HasValue)
            {
                OptionHelper.LoadOptions<ShapeStyleOptions>(this, json, clone);
            }
        }
    }
    /// <summary>
    /// A dimension field with label, sort order, null exclusion, sort-before-grouping flag and an
    /// optional date mode.
    /// </summary>
    internal class DimensionOptions : OptionBase, ISortOptions, IFieldLabel, IChartOption
    {
        private string _field;

        private string _label;

        private ISortOrder _sort;

        private bool _excludeNulls;

        private bool _onlySortBeforeGrouping;

        private DateMode? _dateMode;

        [ValueConverter(typeof(StringConverter), new object[] { false })]
        public string field
        {
            get
            {
                return _field;
            }
            set
            {
                // Unlike BinTransform.field, no null check applies here, so field can be cleared
                // to null.
                if (_field != value)
                {
                    _field = value;
                }
            }
        }

        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string label
        {
            get
            {
                return _label;
            }
            set
            {
                if (_label != value)
                {
                    _label = value;
                }
            }
        }

        [ValueConverter(typeof(OrderConverter), new object[] { true })]
        public ISortOrder sort
        {
            get
            {
                return _sort;
            }
            set
            {
                if (object.ReferenceEquals(_sort, value) == false)
                {
                    _sort = value;
                }
            }
        }

        /// <summary>
        /// The JSON converter accepts a nullable bool, but the property stores a plain bool
        /// defaulting to false.
        /// </summary>
        [ValueConverter(typeof(NullableBoolJsonConverter), new object[] { true, false })]
        public bool excludeNulls
        {
            get
            {
                return _excludeNulls;
            }
            set
            {
                if (_excludeNulls != value)
                {
                    _excludeNulls = value;
                }
            }
        }

        [ValueConverter(typeof(NullableBoolJsonConverter), new object[] { true, false })]
        public bool onlySortBeforeGrouping
        {
            get
            {
                return _onlySortBeforeGrouping;
            }
            set
            {
                if (_onlySortBeforeGrouping != value)
                {
                    _onlySortBeforeGrouping = value;
                }
            }
        }

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(DateMode) })]
        public DateMode? dateMode
        {
            get
            {
                return _dateMode;
            }
            set
            {
                // This is the expanded form of a nullable inequality. Two values count as equal
                // only if both are null, or both have values that are equal. For example, null
                // versus a DateMode whose underlying value is 0 has equal GetValueOrDefault
                // results but different HasValue, so the value is stored.
                DateMode? x_all = _dateMode;
                DateMode? x_all2 = value;
                if (((x_all.GetValueOrDefault() == x_all2.GetValueOrDefault()) & (x_all.HasValue == x_all2.HasValue)) == false)
                {
                    _dateMode = value;
                }
            }
        }

        public DimensionOptions(JsonElement? json = null, bool? clone = null)
            : base(null, clone)
        {
            _field = null;
            _label = null;
            _sort = null;
            _excludeNulls = false;
            _onlySortBeforeGrouping = false;
            _dateMode = default(DateMode?);
            
            if (json.HasValue)
            {
                OptionHelper.LoadOptions<DimensionOptions>(this, json, clone);
            }
        }
    }
    /// <summary>
    /// A data field with an optional aggregate, a sort order and a list of custom legend items, the
    /// list kept non-null.
    /// </summary>
    internal class AggregateOptions : DataField, IGroupedItems, IFieldLabel, IChartOption
    {
        private Aggregate? _aggregate;

        private ISortOrder _sort;

        private List<CustomLegendItem> _items;

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(Aggregate) })]
        public Aggregate? aggregate
        {
            get
            {
                return _aggregate;
            }
            set
            {
                Aggregate? x_all = _aggregate;
                Aggregate? x_all2 = value;
                // Same nullable comparison as DimensionOptions.dateMode, so null and a default
                // Aggregate count as different.
                if (((x_all.GetValueOrDefault() == x_all2.GetValueOrDefault()) & (x_all.HasValue == x_all2.HasValue)) == false)
                {
                    _aggregate = value;
                }
            }
        }

        [ValueConverter(typeof(OrderConverter), new object[] { true })]
        public ISortOrder sort
        {
            get
            {
                return _sort;
            }
            set
            {
                if (object.ReferenceEquals(_sort, value) == false)
                {
                    _sort = value;
                }
            }
        }

        [ValueConverter(typeof(ItemListJsonConverter), new object[] { false, "_LegendItemEncodingOption" })]
        public List<CustomLegendItem> items
        {
            get
            {
                return _items;
            }
            set
            {
                // _items is never null, so a null always differs from it and is immediately
                // replaced by a new empty list.
                if (object.ReferenceEquals(_items, value) == false)
                {
                    _items = value;
                    if (value == null)
                    {
                        _items = new List<CustomLegendItem>();
                    }
                }
            }
        }

        public AggregateOptions(JsonElement? json = null, bool? clone = null)
            : base(null, clone)
        {
            _aggregate = default(Aggregate?);
            _sort = null;
            // Starts as an empty list so callers can enumerate items without a null check.
            _items = new List<CustomLegendItem>();
            
            if (json.HasValue)
            {
                OptionHelper.LoadOptions<AggregateOptions>(this, json, clone);
            }
        }
    }
    /// <summary>
    /// A transform holding a calculate text and an output name. Its constructor fixes the type to
    /// GetIntValue(3).
    /// </summary>
    internal class CalculateTransform : TransformOptions, ICalculateTransform, DataDefinition, IChartOption
    {
        private string _calculate;

        private string _outputAs;

        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string calculate
        {
            get
            {
                return _calculate;
            }
            set
            {
                // Unlike BinTransform, both strings here accept null without throwing.
                if (_calculate != value)
                {
                    _calculate = value;
                }
            }
        }

        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string outputAs
        {
            get
            {
                return _outputAs;
            }
            set
            {
                if (_outputAs != value)
                {
                    _outputAs = value;
                }
            }
        }

        public CalculateTransform(JsonElement? json = null, bool? clone = null)
            : base(null, clone)
        {
            _calculate = null;
            _outputAs = null;
            // Set before loading, like BinTransform's type.
            type = (TransformType)ChartDataLoader.GetIntValue(3);
            
            if (json.HasValue)
            {
                OptionHelper.LoadOptions<CalculateTransform>(this, json, clone);
            }
        }
    }
}
