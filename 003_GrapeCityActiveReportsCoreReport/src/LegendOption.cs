/*
 * Holds the settings of a chart legend. The constructor gives every field a default and then, when
 * JSON is supplied, passes itself to OptionHelper.LoadOptions. Each property carries a
 * ValueConverter attribute, and some also carry a Validator attribute, describing how its JSON is
 * read. The setters repeat those checks in code, and most store a value only when it differs from
 * the current one. Several setters reshape their input: style objects and the gradient fall back
 * to fresh defaults on null, items never becomes null, merge drops duplicate entries and ranges
 * keeps only a run of rising upper bounds.
 */
using GrapeCity.DataVisualization.Options;
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendOption : OptionBase, LegendOption3, IChartOption, ILayoutOptions
    {
        /// <summary>
        /// Nullable enum and number fields such as this one start as null, and their getters return
        /// null until a value is assigned, so readers must handle null.
        /// </summary>
        private System.Nullable<GrapeCity.DataVisualization.Options.LegendType> _type;
        private System.Nullable<GrapeCity.DataVisualization.Chart.Orientation> _orientation;
        private System.Nullable<GrapeCity.DataVisualization.Options.LegendPosition> _position;
        private string _title;
        private System.Nullable<GrapeCity.DataVisualization.Options.Position> _titlePosition;
        private IIconOption _style;
        private TextStyle _textStyle;
        private TextStyle _titleStyle;
        private TextStyle _hoverStyle;
        /// <summary>
        /// Once set through the ranges setter, this list keeps its entries in strictly rising order
        /// of upper bound, with at most one open-ended entry at the end.
        /// </summary>
        private System.Collections.Generic.List<IRangeOption> _ranges;
        private Gradient _gradient;
        private PaddingOption3 _padding;
        private PaddingOption3 _itemPadding;
        private Dimension _width;
        private Dimension _height;
        private Dimension _maxWidth;
        private Dimension _maxHeight;
        /// <summary>
        /// Never null: the constructor creates an empty list, and the items setter replaces a null
        /// assignment with a new empty list.
        /// </summary>
        private System.Collections.Generic.List<LegendItem> _items;
        private GrapeCity.DataVisualization.Options.SortOrder _sortOrder;
        private string _template;
        private System.Nullable<GrapeCity.DataVisualization.Options.HAlign> _hAlign;
        private System.Nullable<GrapeCity.DataVisualization.Options.VAlign> _vAlign;
        private System.Nullable<GrapeCity.DataVisualization.Options.Position> _labelPosition;
        /// <summary>
        /// When assigned through the merge setter, this list holds at most one entry for each
        /// plotName and type pair.
        /// </summary>
        private System.Collections.Generic.List<SeriesItem> _merge;
        private System.Nullable<GrapeCity.DataVisualization.Options.HAlign> _groupHAlign;
        private System.Nullable<GrapeCity.DataVisualization.Options.VAlign> _groupVAlign;
        private System.Nullable<double> _left;
        private System.Nullable<double> _top;
        private System.Nullable<GrapeCity.DataVisualization.Chart.Orientation> _groupOrientation;
        private PaddingOption3 _groupPadding;
        private Margin _margin;
        private Dimension _itemSpace;
        /// <summary>
        /// The base constructor receives no JSON, only the snake flag. The serialized options are
        /// applied at the end of this constructor, after every field has been given its default.
        /// </summary>
        public LegendOption(System.Nullable<System.Text.Json.JsonElement> serialized = null, System.Nullable<bool> snake = null) : base(default(System.Nullable<System.Text.Json.JsonElement>), snake)
        {
            _type = null;
            _vAlign = null;
            _labelPosition = null;
            _merge = null;
            _groupHAlign = null;
            _ranges = null;
            // _gradient, _titleStyle, _style and _textStyle start as fresh objects rather than
            // null, which matches their setters, since those setters also swap null for a new
            // default. _hoverStyle is the only style field left null here.
            _gradient = new EnabledFlag();
            _template = null;
            _hAlign = null;
            _padding = null;
            _itemPadding = null;
            _itemSpace = null;
            _titleStyle = new TextStyleOptions();
            _hoverStyle = null;
            _groupVAlign = null;
            _left = null;
            _width = null;
            _height = null;
            // sortOrder is not nullable, so its default is the explicit None value, the same value
            // passed as the extra argument to its converter attribute.
            _sortOrder = SortOrder.None;
            _items = new System.Collections.Generic.List<LegendItem>();
            _style = new IconColorOption();
            _textStyle = new TextStyleOptions();
            _groupPadding = null;
            _margin = null;
            _orientation = null;
            _position = null;
            _top = null;
            _groupOrientation = null;
            _maxWidth = null;
            _maxHeight = null;
            _title = null;
            _titlePosition = null;
            // Loading runs only when JSON is given. With no JSON, the option keeps the defaults
            // assigned above.
            if (serialized != null)
            {
                OptionHelper.LoadOptions(this, serialized, snake);
            }
        }
        [ValueConverter(typeof(PixelOrValueConverter), new object[] { false })]
        [Validator(typeof(PixelValueValidator), new object[] { false })]
        public Dimension itemSpace
        {
            get
            {
                return _itemSpace;
            }
            set
            {
                // The field stores whatever the validator returns, not the raw input. The false
                // argument matches the one in the Validator attribute above.
                value = new PixelValueValidator(false).validate(value, "itemSpace", this);
                if (_itemSpace != value)
                {
                    _itemSpace = value;
                }
            }
        }
        [ValueConverter(typeof(LegendItemListConverter), new object[] { true })]
        public System.Collections.Generic.List<SeriesItem> merge
        {
            get
            {
                return _merge;
            }
            set
            {
                if (_merge != value)
                {
                    // Assigning null clears the merge list outright instead of building an empty
                    // one.
                    if (value == null)
                    {
                        _merge = null;
                        return;
                    }
                    // A new list is always built, so the caller's own list object is never stored
                    // and later changes to it do not reach this option.
                    System.Collections.Generic.List<SeriesItem> newValue = new System.Collections.Generic.List<SeriesItem>();
                    foreach (SeriesItem item in value)
                    {
                        // An item is kept only if no item already kept has the same plotName and
                        // type. For example, A(p1, t1), B(p1, t1), C(p1, t2) becomes A, C, because
                        // B duplicates A's pair and the first occurrence wins.
                        if (!(ArrayExtensions.AnyMatch(newValue, b => b.plotName == item.plotName && b.type == item.type)))
                        {
                            ArrayExtensions.Push(newValue, item);
                        }
                    }
                    _merge = newValue;
                }
            }
        }
        [ValueConverter(typeof(PaddingConverter), new object[] { false })]
        public Margin margin
        {
            get
            {
                return _margin;
            }
            set
            {
                if (_margin != value)
                {
                    _margin = value;
                }
            }
        }
        [ValueConverter(typeof(BoxSpacingConverter), new object[] { false })]
        public PaddingOption3 groupPadding
        {
            get
            {
                return _groupPadding;
            }
            set
            {
                if (_groupPadding != value)
                {
                    _groupPadding = value;
                }
            }
        }
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Chart.Orientation) })]
        public System.Nullable<GrapeCity.DataVisualization.Chart.Orientation> groupOrientation
        {
            get
            {
                return _groupOrientation;
            }
            set
            {
                if (_groupOrientation != value)
                {
                    _groupOrientation = value;
                }
            }
        }
        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true })]
        [Validator(typeof(NullableDoubleValidator), new object[] { true, 0, 1 })]
        public System.Nullable<double> left
        {
            get
            {
                return _left;
            }
            set
            {
                // The bounds 0 and 1 passed here are the same as those in the Validator attribute,
                // and a null left is accepted because the first argument is true.
                value = new NullableDoubleValidator(true, new System.Nullable<double>(0D), new System.Nullable<double>(1D), false, false, false, false).validate(value, "left", this);
                if (_left != value)
                {
                    _left = value;
                }
            }
        }
        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true })]
        [Validator(typeof(NullableDoubleValidator), new object[] { true, 0, 1 })]
        public System.Nullable<double> top
        {
            get
            {
                return _top;
            }
            set
            {
                // Same check as left: the bounds are 0 and 1, null is accepted, and the stored
                // value is the validator's result.
                value = new NullableDoubleValidator(true, new System.Nullable<double>(0D), new System.Nullable<double>(1D), false, false, false, false).validate(value, "top", this);
                if (_top != value)
                {
                    _top = value;
                }
            }
        }
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.HAlign) })]
        public System.Nullable<GrapeCity.DataVisualization.Options.HAlign> groupHAlign
        {
            get
            {
                return _groupHAlign;
            }
            set
            {
                if (_groupHAlign != value)
                {
                    _groupHAlign = value;
                }
            }
        }
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.VAlign) })]
        public System.Nullable<GrapeCity.DataVisualization.Options.VAlign> groupVAlign
        {
            get
            {
                return _groupVAlign;
            }
            set
            {
                if (_groupVAlign != value)
                {
                    _groupVAlign = value;
                }
            }
        }
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.Position) })]
        public System.Nullable<GrapeCity.DataVisualization.Options.Position> labelPosition
        {
            get
            {
                return _labelPosition;
            }
            set
            {
                if (_labelPosition != value)
                {
                    _labelPosition = value;
                }
            }
        }
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.HAlign) })]
        public System.Nullable<GrapeCity.DataVisualization.Options.HAlign> hAlign
        {
            get
            {
                return _hAlign;
            }
            set
            {
                if (_hAlign != value)
                {
                    _hAlign = value;
                }
            }
        }
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.VAlign) })]
        public System.Nullable<GrapeCity.DataVisualization.Options.VAlign> vAlign
        {
            get
            {
                return _vAlign;
            }
            set
            {
                if (_vAlign != value)
                {
                    _vAlign = value;
                }
            }
        }
        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string template
        {
            get
            {
                return _template;
            }
            set
            {
                // A null assignment is ignored, so once a template string is set, this setter
                // cannot reset it to null.
                if (value != null)
                {
                    _template = value;
                }
            }
        }
        [ValueConverter(typeof(ItemListJsonConverter), new object[] { false, "_LegendItemOption" })]
        public System.Collections.Generic.List<LegendItem> items
        {
            get
            {
                return _items;
            }
            set
            {
                // Null becomes a new empty list, which keeps the invariant that items is never
                // null.
                if (value == null)
                {
                    _items = new System.Collections.Generic.List<LegendItem>();
                    return;
                }
                // A non-null list is stored by reference, not copied, unlike merge and ranges.
                if (_items == null || _items != value)
                {
                    _items = value;
                }
            }
        }
        /// <summary>
        /// The converter is given None as its last argument, which is also the constructor's
        /// default for this field.
        /// </summary>
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.SortOrder), GrapeCity.DataVisualization.Options.SortOrder.None })]
        public GrapeCity.DataVisualization.Options.SortOrder sortOrder
        {
            get
            {
                return _sortOrder;
            }
            set
            {
                if (_sortOrder != value)
                {
                    _sortOrder = value;
                }
            }
        }
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.LegendType) })]
        public System.Nullable<GrapeCity.DataVisualization.Options.LegendType> type
        {
            get
            {
                return _type;
            }
            set
            {
                if (_type != value)
                {
                    _type = value;
                }
            }
        }
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Chart.Orientation) })]
        public System.Nullable<GrapeCity.DataVisualization.Chart.Orientation> orientation
        {
            get
            {
                return _orientation;
            }
            set
            {
                if (_orientation != value)
                {
                    _orientation = value;
                }
            }
        }
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.LegendPosition) })]
        public System.Nullable<GrapeCity.DataVisualization.Options.LegendPosition> position
        {
            get
            {
                return _position;
            }
            set
            {
                if (_position != value)
                {
                    _position = value;
                }
            }
        }
        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string title
        {
            get
            {
                return _title;
            }
            set
            {
                // Unlike template, title accepts null, so assigning null clears a previously set
                // title.
                if (_title != value)
                {
                    _title = value;
                }
            }
        }
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.Position) })]
        public System.Nullable<GrapeCity.DataVisualization.Options.Position> titlePosition
        {
            get
            {
                return _titlePosition;
            }
            set
            {
                if (_titlePosition != value)
                {
                    _titlePosition = value;
                }
            }
        }
        [ValueConverter(typeof(ObjectConverter), new object[] { true, "_LegendStyleOption" })]
        public IIconOption style
        {
            get
            {
                return _style;
            }
            set
            {
                if (_style != value)
                {
                    // Assigning null to style installs a new IconColorOption, the same type the
                    // constructor uses, so style is never null.
                    if (value == null)
                    {
                        value = new IconColorOption();
                    }
                    _style = value;
                }
            }
        }
        [ValueConverter(typeof(ObjectConverter), new object[] { false, "_TextStyleOption" })]
        public TextStyle textStyle
        {
            get
            {
                return _textStyle;
            }
            set
            {
                if (_textStyle != value)
                {
                    // textStyle and titleStyle both fall back to a new TextStyleOptions on null,
                    // so neither can be cleared to null.
                    if (value == null)
                    {
                        value = new TextStyleOptions();
                    }
                    _textStyle = value;
                }
            }
        }
        [ValueConverter(typeof(ObjectConverter), new object[] { false, "_TextStyleOption" })]
        public TextStyle titleStyle
        {
            get
            {
                return _titleStyle;
            }
            set
            {
                if (_titleStyle != value)
                {
                    if (value == null)
                    {
                        value = new TextStyleOptions();
                    }
                    _titleStyle = value;
                }
            }
        }
        [ValueConverter(typeof(ObjectConverter), new object[] { false, "_TextStyleOption" })]
        public TextStyle hoverStyle
        {
            get
            {
                return _hoverStyle;
            }
            set
            {
                // hoverStyle has no fallback, so null is stored as given and readers must allow
                // for it.
                if (_hoverStyle != value)
                {
                    _hoverStyle = value;
                }
            }
        }
        [ValueConverter(typeof(ObjectListJsonConverter), new object[] { false })]
        public System.Collections.Generic.List<IRangeOption> ranges
        {
            get
            {
                return _ranges;
            }
            set
            {
                // Assigning the list that is already stored does nothing. Any other list is
                // rebuilt, and the result is never the caller's own list object.
                if (_ranges != value)
                {
                    if (value == null)
                    {
                        _ranges = null;
                        return;
                    }
                    System.Collections.Generic.List<IRangeOption> newValue = new System.Collections.Generic.List<IRangeOption>();
                    // prevTo starts at the value returned by ChartDataLoader.GetDoubleValue(33).
                    // The first range is kept on the bounded path only if its upper bound is
                    // greater than this starting value.
                    double prevTo = ChartDataLoader.GetDoubleValue(33);
                    foreach (IRangeOption item in value)
                    {
                        // A null entry stops the scan, so it and every entry after it are dropped.
                        if (item == null)
                        {
                            break;
                        }
                        // A range with a real upper bound above the previous one is kept and
                        // raises the bar. For example, upper bounds 10, 20, 15, 30 keep 10 and 20,
                        // then stop at 15, so 30 is lost as well (assuming 10 is above the
                        // starting value).
                        if (item.to.HasValue && !double.IsNaN(item.to.Value) && item.to.Value > prevTo)
                        {
                            ArrayExtensions.Push(newValue, item);
                            prevTo = item.to.Value;
                            continue;
                        }
                        // This line is reached when an upper bound is missing, NaN or not rising.
                        // The scan ends without adding the item if nothing has been kept yet, or
                        // if the item has a real but non-rising bound.
                        if (newValue.Count <= 0 || (item.to.HasValue && !double.IsNaN(item.to.Value)))
                        {
                            break;
                        }
                        // An item with a missing or NaN upper bound, after at least one kept
                        // range, is added as the final open-ended entry. For example, 10, null, 30
                        // keeps 10 and the open-ended item but drops 30.
                        ArrayExtensions.Push(newValue, item);
                        break;
                    }
                    // An empty input list, or one whose first entry is dropped, leaves an empty
                    // list here rather than null.
                    _ranges = newValue;
                }
            }
        }
        [ValueConverter(typeof(EnabledFlagJsonConverter), new object[] { false })]
        public Gradient gradient
        {
            get
            {
                return _gradient;
            }
            set
            {
                if (_gradient != value)
                {
                    // Assigning null installs a new EnabledFlag, matching the constructor, so
                    // gradient is never null.
                    if (value == null)
                    {
                        value = new EnabledFlag();
                    }
                    _gradient = value;
                }
            }
        }
        [ValueConverter(typeof(BoxSpacingConverter), new object[] { false })]
        public PaddingOption3 padding
        {
            get
            {
                return _padding;
            }
            set
            {
                // padding, itemPadding, groupPadding and margin have no fallback, so null is
                // stored and can be read back.
                if (_padding != value)
                {
                    _padding = value;
                }
            }
        }
        [ValueConverter(typeof(BoxSpacingConverter), new object[] { false })]
        public PaddingOption3 itemPadding
        {
            get
            {
                return _itemPadding;
            }
            set
            {
                if (_itemPadding != value)
                {
                    _itemPadding = value;
                }
            }
        }
        [ValueConverter(typeof(ValueOptionTypedJsonConverter), new object[] { false, 0, 1, true, false })]
        [Validator(typeof(RangeValueValidator), new object[] { false, 0, 1 })]
        public Dimension width
        {
            get
            {
                return _width;
            }
            set
            {
                // width, height, maxWidth and maxHeight all go through a RangeValueValidator with
                // bounds 0 and 1. The first argument is false, so null is not accepted here as it
                // is for left and top.
                value = new RangeValueValidator(false, new System.Nullable<double>(0D), new System.Nullable<double>(1D), false, false, false).validate(value, "width", this);
                if (_width != value)
                {
                    _width = value;
                }
            }
        }
        [ValueConverter(typeof(ValueOptionTypedJsonConverter), new object[] { false, 0, 1, true, false })]
        [Validator(typeof(RangeValueValidator), new object[] { false, 0, 1 })]
        public Dimension height
        {
            get
            {
                return _height;
            }
            set
            {
                value = new RangeValueValidator(false, new System.Nullable<double>(0D), new System.Nullable<double>(1D), false, false, false).validate(value, "height", this);
                if (_height != value)
                {
                    _height = value;
                }
            }
        }
        [ValueConverter(typeof(ValueOptionTypedJsonConverter), new object[] { false, 0, 1, true, false })]
        [Validator(typeof(RangeValueValidator), new object[] { false, 0, 1 })]
        public Dimension maxWidth
        {
            get
            {
                return _maxWidth;
            }
            set
            {
                // The validator's result, not the raw input, is what maxWidth stores. The bounds
                // are the same as for width.
                value = new RangeValueValidator(false, new System.Nullable<double>(0D), new System.Nullable<double>(1D), false, false, false).validate(value, "hvi", this);
                if (_maxWidth != value)
                {
                    _maxWidth = value;
                }
            }
        }
        [ValueConverter(typeof(ValueOptionTypedJsonConverter), new object[] { false, 0, 1, true, false })]
        [Validator(typeof(RangeValueValidator), new object[] { false, 0, 1 })]
        public Dimension maxHeight
        {
            get
            {
                return _maxHeight;
            }
            set
            {
                // maxHeight uses the same 0 to 1 bounds as height and stores the validator's
                // result.
                value = new RangeValueValidator(false, new System.Nullable<double>(0D), new System.Nullable<double>(1D), false, false, false).validate(value, "hvj", this);
                if (_maxHeight != value)
                {
                    _maxHeight = value;
                }
            }
        }
    }
}
