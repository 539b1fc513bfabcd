/*
 * Holds four edge offsets, left, top, right and bottom, each a Dimension, and serves as the
 * PaddingOption3 that ChartOptions2 and PaddingOption2 hold. Every side begins as a pixel value
 * built from ChartDataLoader.GetDoubleValue(0). Each setter runs the value through a
 * RangeValueValidator whose bounds and flags come from ChartDataLoader. A null result from
 * validation resets that side to a fresh pixel value of the same default, so a side set through
 * its setter is never null. The constructor sets all four defaults before OptionHelper.LoadOptions
 * runs, and runs it only when json is given.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

    internal class EdgeOffsetsOption : OptionBase, PaddingOption3, IChartOption
    {
        private Dimension _left;

        private Dimension _top;

        private Dimension _right;

        private Dimension _bottom;

        [ValueConverter(typeof(ValueOptionTypedJsonConverter), new object[] { false, 0, 1, true, false })]
        [Validator(typeof(RangeValueValidator), new object[] { false, 0, 1 })]
        public Dimension left
        {
            get
            {
                return (Dimension)_left;
            }

            set
            {
                // The validator is rebuilt on each assignment. Its minimum is
                // ChartDataLoader.GetDoubleValue(0), its maximum is ChartDataLoader.GetIntValue(1)
                // as a double, and its four flags are ChartDataLoader.GetIntValue(0) tested
                // against zero. Its label is a resource text, and what it returns replaces value.
                value = new RangeValueValidator(ChartDataLoader.GetIntValue(0) != 0, (global::System.Nullable<double>)new global::System.Nullable<double>(ChartDataLoader.GetDoubleValue(0)), (global::System.Nullable<double>)new global::System.Nullable<double>((double)ChartDataLoader.GetIntValue(1)), ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 62065), this);
                // A null after validation always resets left to a new pixel option with no change
                // check, so assigning null twice creates two separate objects.
                if ((value == null ? 0 : 1) == 0)
                {
                    _left = ValueOptionFactory._pixelValueOption(ChartDataLoader.GetDoubleValue(0), default(global::System.Nullable<global::System.Text.Json.JsonElement>));
                }
                else
                {
                    // A non-null value is stored only when it differs from the current one.
                    if (_left != value)
                    {
                        _left = (Dimension)value;
                    }
                }
            }
        }

        [ValueConverter(typeof(ValueOptionTypedJsonConverter), new object[] { false, 0, 1, true, false })]
        [Validator(typeof(RangeValueValidator), new object[] { false, 0, 1 })]
        public Dimension top
        {
            get
            {
                return (Dimension)_top;
            }

            set
            {
                // Same validation as left, with its own resource label.
                value = new RangeValueValidator(ChartDataLoader.GetIntValue(0) != 0, (global::System.Nullable<double>)new global::System.Nullable<double>(ChartDataLoader.GetDoubleValue(0)), (global::System.Nullable<double>)new global::System.Nullable<double>((double)ChartDataLoader.GetIntValue(1)), ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 62934), this);
                if ((value == null ? 0 : 1) == 0)
                {
                    // Null resets top to the same pixel default the constructor uses.
                    _top = ValueOptionFactory._pixelValueOption(ChartDataLoader.GetDoubleValue(0), default(global::System.Nullable<global::System.Text.Json.JsonElement>));
                }
                else
                {
                    if (_top != value)
                    {
                        _top = (Dimension)value;
                    }
                }
            }
        }

        [ValueConverter(typeof(ValueOptionTypedJsonConverter), new object[] { false, 0, 1, true, false })]
        [Validator(typeof(RangeValueValidator), new object[] { false, 0, 1 })]
        public Dimension right
        {
            get
            {
                return (Dimension)_right;
            }

            set
            {
                // Same validation as left, with its own resource label.
                value = new RangeValueValidator(ChartDataLoader.GetIntValue(0) != 0, (global::System.Nullable<double>)new global::System.Nullable<double>(ChartDataLoader.GetDoubleValue(0)), (global::System.Nullable<double>)new global::System.Nullable<double>((double)ChartDataLoader.GetIntValue(1)), ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 62340), this);
                if ((value == null ? 0 : 1) == 0)
                {
                    // Null resets right to the constructor's pixel default.
                    _right = ValueOptionFactory._pixelValueOption(ChartDataLoader.GetDoubleValue(0), default(global::System.Nullable<global::System.Text.Json.JsonElement>));
                }
                else
                {
                    if (_right != value)
                    {
                        _right = (Dimension)value;
                    }
                }
            }
        }

        [ValueConverter(typeof(ValueOptionTypedJsonConverter), new object[] { false, 0, 1, true, false })]
        [Validator(typeof(RangeValueValidator), new object[] { false, 0, 1 })]
        public Dimension bottom
        {
            get
            {
                return (Dimension)_bottom;
            }

            set
            {
                // Same validation as left, with its own resource label.
                value = new RangeValueValidator(ChartDataLoader.GetIntValue(0) != 0, (global::System.Nullable<double>)new global::System.Nullable<double>(ChartDataLoader.GetDoubleValue(0)), (global::System.Nullable<double>)new global::System.Nullable<double>((double)ChartDataLoader.GetIntValue(1)), ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 61810), this);
                if ((value == null ? 0 : 1) == 0)
                {
                    // Null resets bottom to the constructor's pixel default.
                    _bottom = ValueOptionFactory._pixelValueOption(ChartDataLoader.GetDoubleValue(0), default(global::System.Nullable<global::System.Text.Json.JsonElement>));
                }
                else
                {
                    if (_bottom != value)
                    {
                        _bottom = (Dimension)value;
                    }
                }
            }
        }

        public EdgeOffsetsOption(global::System.Nullable<global::System.Text.Json.JsonElement> json = default, global::System.Nullable<bool> strict = default) : base(default(global::System.Nullable<global::System.Text.Json.JsonElement>), strict)
        {
            // Each side gets its own pixel option from a separate call, so the four sides never
            // share one instance.
            _left = ValueOptionFactory._pixelValueOption(ChartDataLoader.GetDoubleValue(0), default(global::System.Nullable<global::System.Text.Json.JsonElement>));
            _top = ValueOptionFactory._pixelValueOption(ChartDataLoader.GetDoubleValue(0), default(global::System.Nullable<global::System.Text.Json.JsonElement>));
            _right = ValueOptionFactory._pixelValueOption(ChartDataLoader.GetDoubleValue(0), default(global::System.Nullable<global::System.Text.Json.JsonElement>));
            _bottom = ValueOptionFactory._pixelValueOption(ChartDataLoader.GetDoubleValue(0), default(global::System.Nullable<global::System.Text.Json.JsonElement>));
            int loadFlag;
            if (json.HasValue)
            {
                loadFlag = 0;
            }
            else
            {
                loadFlag = 1;
            }

            // Without json the four defaults stay as assigned above.
            if (loadFlag == 0)
            {
                OptionHelper.LoadOptions<EdgeOffsetsOption>(this, json, strict);
            }
        }
    }
}
