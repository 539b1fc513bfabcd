/*
 * Defines the chart option objects for legend symbol size, legend options, sort options, stock
 * data points, stock fields and margins, each built from optional JSON. Every constructor passes
 * null and the style flag to its base, assigns defaults, and only then hands the instance and the
 * JSON to OptionHelper.LoadOptions, so any property that call leaves alone keeps its default. The
 * attributes on each property name the converter, and sometimes the validator, used for that
 * value. The size and margin setters also run a validator directly and store its return value. The
 * other setters assign only when the new value differs from the current one.
 */
using System;
using System.Text.Json;
using GrapeCity.DataVisualization.Options;


namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Holds an optional width and height, where null means no size is given.
    /// </summary>
    class SymbolSize : OptionBase, ISymbolSize, IChartOption
    {
        private double? _width;
        private double? _height;
        [ValueConverter(typeof(NullableDoubleConverter), true)]
        [Validator(typeof(NullableDoubleValidator), true, 0)]
        public double? width
        {
            get
            {
                return _width;
            }
            set
            {
                // Stores whatever the validator returns rather than the raw input. Unlike the
                // other setters in this file, it assigns even when the value has not changed.
                value = new NullableDoubleValidator(true, 0, null, false, false, false, false).validate(value, "width", this);
                this._width = value;
            }
        }
        [ValueConverter(typeof(NullableDoubleConverter), true)]
        [Validator(typeof(NullableDoubleValidator), true, 0)]
        public double? height
        {
            get
            {
                return _height;
            }
            set
            {
                value = new NullableDoubleValidator(true, 0, null, false, false, false, false).validate(value, "height", this);
                this._height = value;
            }
        }
        /// <summary>
        /// With no JSON, both dimensions stay null. LegendOptions relies on this when it creates
        /// its default symbol size.
        /// </summary>
        public SymbolSize(JsonElement? json = null, Boolean? isstyle = null)
                            : base(null, isstyle)
        {
            // Defaults are set before loading so that fields the JSON does not cover still start
            // null.
            this._width = null;
            this._height = null;
            if (json != null)
                OptionHelper.LoadOptions<SymbolSize>(this, json, isstyle);
        }
    }
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Groups the legend flags, the optional position and the nested symbol size object.
    /// </summary>
    class LegendOptions : OptionBase, ILegendOptions, IChartOption
    {
        private bool _showLegendWithoutOverlappingChart;
        [ValueConverter(typeof(NullableBoolJsonConverter), true, true)]
        public bool showLegendWithoutOverlappingChart
        {
            get
            {
                return _showLegendWithoutOverlappingChart;
            }
            set
            {
                // The check before assigning leaves the field as it was when the value is equal,
                // so the result is the same as a plain assignment.
                if (this._showLegendWithoutOverlappingChart != value)
                    this._showLegendWithoutOverlappingChart = value;
            }
        }
        private SjsLegendPosition? _excelPosition;
        [ValueConverter(typeof(NullableIntJsonConverter), true, typeof(SjsLegendPosition))]
        public SjsLegendPosition? excelPosition
        {
            get
            {
                return _excelPosition;
            }
            set
            {
                // Nullable.Equals treats two nulls as equal. Setting null while the field is
                // already null therefore assigns nothing, and null against a value counts as a
                // change.
                if (System.Nullable.Equals(this._excelPosition, value) != true)
                    this._excelPosition = value;
            }
        }
        private ISymbolSize _symbolSize;
        [ValueConverter(typeof(ObjectConverter), false, "_SjsLegendSymbolSizeOption")]
        public ISymbolSize symbolSize
        {
            get
            {
                return _symbolSize;
            }
            set
            {
                // Comparing interface references checks identity, so a different SymbolSize
                // instance with the same width and height still replaces the current one.
                if (this._symbolSize != value)
                    this._symbolSize = value;
            }
        }
        public LegendOptions(JsonElement? json = null, Boolean? isstyle = null)
                            : base(null, isstyle)
        {
            // True here matches the default passed to the property's converter attribute, so keep
            // the two in step if either changes.
            this._showLegendWithoutOverlappingChart = true;
            this._excelPosition = null;
            // Starting with an empty SymbolSize keeps symbolSize non-null for callers before any
            // JSON is loaded.
            this._symbolSize = new SymbolSize();
            if (json != null)
                OptionHelper.LoadOptions<LegendOptions>(this, json, isstyle);
        }
    }
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Adds a sort order and an optional aggregate to the data field it inherits.
    /// </summary>
    class SortOptions : DataField, ISortOrder, IFieldLabel, IChartOption
    {
        private OrderType _order;
        [ValueConverter(typeof(NullableIntJsonConverter), true, typeof(OrderType), OrderType.None)]
        public OrderType order
        {
            get
            {
                return _order;
            }
            set
            {
                // OrderType is compared as an enum value, so only a different member triggers the
                // assignment.
                if (this._order != value)
                    this._order = value;
            }
        }
        private Aggregate? _aggregate;
        [ValueConverter(typeof(NullableIntJsonConverter), true, typeof(Aggregate))]
        public Aggregate? aggregate
        {
            get
            {
                return _aggregate;
            }
            set
            {
                // Null means no aggregate is chosen, and it is told apart from every enum member.
                if (System.Nullable.Equals(this._aggregate, value) != true)
                    this._aggregate = value;
            }
        }
        public SortOptions(JsonElement? json = null, Boolean? isstyle = null)
                            : base(null, isstyle)
        {
            // OrderType.None matches the default given in the converter attribute on order.
            this._order = OrderType.None;
            this._aggregate = null;
            if (json != null)
                OptionHelper.LoadOptions<SortOptions>(this, json, isstyle);
        }
    }
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Holds five string references, for the high, low, open and close values and the x value. All
    /// of them are null until they are set or loaded.
    /// </summary>
    class StockDataPoint : OptionBase, IStockField, IChartOption
    {
        private string _high;
        [ValueConverter(typeof(StringConverter), false)]
        public string high
        {
            get
            {
                return _high;
            }
            set
            {
                // String != compares contents, so an equal string from a different instance is not
                // assigned again.
                if (this._high != value)
                    this._high = value;
            }
        }
        private string _low;
        [ValueConverter(typeof(StringConverter), false)]
        public string low
        {
            get
            {
                return _low;
            }
            set
            {
                if (this._low != value)
                    this._low = value;
            }
        }
        private string _open;
        [ValueConverter(typeof(StringConverter), false)]
        public string open
        {
            get
            {
                return _open;
            }
            set
            {
                if (this._open != value)
                    this._open = value;
            }
        }
        private string _close;
        [ValueConverter(typeof(StringConverter), false)]
        public string close
        {
            get
            {
                return _close;
            }
            set
            {
                if (this._close != value)
                    this._close = value;
            }
        }
        private string _x;
        [ValueConverter(typeof(StringConverter), false)]
        public string x
        {
            get
            {
                return _x;
            }
            set
            {
                if (this._x != value)
                    this._x = value;
            }
        }
        /// <summary>
        /// All five references start null. If no JSON is given, every one of them stays null.
        /// </summary>
        public StockDataPoint(JsonElement? json = null, Boolean? isstyle = null)
                            : base(null, isstyle)
        {
            this._high = null;
            this._low = null;
            this._open = null;
            this._close = null;
            this._x = null;
            if (json != null)
                OptionHelper.LoadOptions<StockDataPoint>(this, json, isstyle);
        }
    }
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Describes a stock transform. It wraps one IStockField together with an aggregate and a flag
    /// for excluding nulls.
    /// </summary>
    class StockField : TransformOption, IStockSeriesField, IFieldAggregate, IChartOption
    {
        /// <summary>
        /// The type is fixed as "Stock" whatever the JSON holds, because the override has no
        /// setter.
        /// </summary>
        public override string type { get { return "Stock"; } }
        private IStockField _field;
        [ValueConverter(typeof(ObjectConverter), false, "_StockFieldOption")]
        public IStockField @field
        {
            get
            {
                return _field;
            }
            set
            {
                // This is a reference comparison, so assigning the same instance again does
                // nothing.
                if (this._field != value)
                    this._field = value;
            }
        }
        private Aggregate? _aggregate;
        [ValueConverter(typeof(NullableIntJsonConverter), true, typeof(Aggregate))]
        public Aggregate? aggregate
        {
            get
            {
                return _aggregate;
            }
            set
            {
                if (System.Nullable.Equals(this._aggregate, value) != true)
                    this._aggregate = value;
            }
        }
        /// <summary>
        /// The default of false matches the default in its converter attribute.
        /// </summary>
        private bool _excludeNulls;
        [ValueConverter(typeof(NullableBoolJsonConverter), true, false)]
        public bool excludeNulls
        {
            get
            {
                return _excludeNulls;
            }
            set
            {
                if (this._excludeNulls != value)
                    this._excludeNulls = value;
            }
        }
        public StockField(JsonElement? json = null, Boolean? isstyle = null)
                            : base(null, isstyle)
        {
            // For the interface type, default means null, so field stays null until a value is
            // assigned or loaded.
            this._field = default;
            this._aggregate = null;
            this._excludeNulls = false;
            if (json != null)
                OptionHelper.LoadOptions<StockField>(this, json, isstyle);
        }
    }
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Holds four non-nullable edge distances. Each one is validated on assignment and starts at 0.
    /// </summary>
    class Margins : OptionBase, IMargins, IChartOption
    {
        private double _left;
        [ValueConverter(typeof(NullableDoubleConverter), true, 0)]
        [Validator(typeof(DoubleValidator), false, 0, null, true)]
        public double left
        {
            get
            {
                return _left;
            }
            set
            {
                // Validation runs before the comparison, so the change check sees the validated
                // value. For example, setting 5 while left is 0 gives the validator 5 and then
                // stores whatever it returns.
                value = new DoubleValidator(false, 0, null, true, false).validate(value, "left", this);
                // The comparison uses double inequality. A NaN would always count as a change,
                // because NaN never equals anything.
                if (this._left != value)
                    this._left = value;
            }
        }
        private double _top;
        [ValueConverter(typeof(NullableDoubleConverter), true, 0)]
        [Validator(typeof(DoubleValidator), false, 0, null, true)]
        public double top
        {
            get
            {
                return _top;
            }
            set
            {
                value = new DoubleValidator(false, 0, null, true, false).validate(value, "top", this);
                if (this._top != value)
                    this._top = value;
            }
        }
        private double _right;
        [ValueConverter(typeof(NullableDoubleConverter), true, 0)]
        [Validator(typeof(DoubleValidator), false, 0, null, true)]
        public double right
        {
            get
            {
                return _right;
            }
            set
            {
                value = new DoubleValidator(false, 0, null, true, false).validate(value, "right", this);
                if (this._right != value)
                    this._right = value;
            }
        }
        private double _bottom;
        [ValueConverter(typeof(NullableDoubleConverter), true, 0)]
        [Validator(typeof(DoubleValidator), false, 0, null, true)]
        public double bottom
        {
            get
            {
                return _bottom;
            }
            set
            {
                value = new DoubleValidator(false, 0, null, true, false).validate(value, "bottom", this);
                if (this._bottom != value)
                    this._bottom = value;
            }
        }
        /// <summary>
        /// All four margins start at 0, matching the 0 default in each converter attribute. They
        /// stay at 0 when the JSON is absent or skips an edge.
        /// </summary>
        public Margins(JsonElement? json = null, Boolean? isstyle = null)
                            : base(null, isstyle)
        {
            this._left = 0;
            this._top = 0;
            this._right = 0;
            this._bottom = 0;
            // LoadOptions runs only when JSON is supplied, after the defaults above have been
            // assigned.
            if (json != null)
                OptionHelper.LoadOptions<Margins>(this, json, isstyle);
        }
    }
}
