/*
 * Holds optional sizing values for a chart layout cell: width, height and three spacing values,
 * each nullable so "not set" can be told apart from zero. The constructor first puts every field
 * to null, then loads from JSON only when JSON is supplied. Width and height pass through a
 * NullableDoubleValidator before they are stored; the three spacing values are stored without
 * validation. Every setter writes the backing field only when the new value differs from the
 * stored one.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class CellSizeOptions : OptionBase, RankflowOption, IChartOption
    {
        /// <summary>
        /// Null means the width was not given, which is a different state from an explicit 0.
        /// </summary>
        private double? _width;

        private double? _height;

        private double? _rowSpace;

        private double? _columnSpace;

        private double? _separationSpace;

        [ValueConverter(typeof(NullableDoubleConverter), new object[] {true})]
        [Validator(typeof(NullableDoubleValidator), new object[] {true, 0})]
        public double? width
        {
            get
            {
                return _width;
            }

            set
            {
                // The incoming value is replaced by what the validator returns, so the validator
                // may change or reject it before the comparison below. The decoded text and this
                // instance are passed along with the value.
                value = new NullableDoubleValidator(ChartDataLoader.GetIntValue(1) != 0, new double?(ChartDataLoader.GetDoubleValue(0)), default(double?), ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 59109), this);
                if (_width != value)
                {
                    _width = value;
                }
            }
        }

        [ValueConverter(typeof(NullableDoubleConverter), new object[] {true})]
        [Validator(typeof(NullableDoubleValidator), new object[] {true, 0})]
        public double? height
        {
            get
            {
                return _height;
            }

            set
            {
                // The same validation as for width, but the validator gets a different decoded
                // text.
                value = new NullableDoubleValidator(ChartDataLoader.GetIntValue(1) != 0, new double?(ChartDataLoader.GetDoubleValue(0)), default(double?), ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 58766), this);
                if (_height != value)
                {
                    _height = value;
                }
            }
        }

        [ValueConverter(typeof(NullableDoubleConverter), new object[] {true})]
        public double? rowSpace
        {
            get
            {
                return _rowSpace;
            }

            set
            {
                double? current = _rowSpace;
                double? next = value;
                // The expression is true only when the two nullables differ, either in HasValue or
                // in the wrapped number. For example, stored null and new 0: both
                // GetValueOrDefault calls give 0, but HasValue is false against true, so the value
                // is written. A NaN never equals itself, so it is always written.
                if ((!(current.GetValueOrDefault() == next.GetValueOrDefault() & current.HasValue == next.HasValue) ? 0 : 1) == 0)
                {
                    _rowSpace = value;
                }
            }
        }

        [ValueConverter(typeof(NullableDoubleConverter), new object[] {true})]
        public double? columnSpace
        {
            get
            {
                return _columnSpace;
            }

            set
            {
                double? current = _columnSpace;
                double? next = value;
                // Same change test as rowSpace: the value is written when HasValue or the number
                // differs.
                if ((!(current.GetValueOrDefault() == next.GetValueOrDefault() & current.HasValue == next.HasValue) ? 0 : 1) == 0)
                {
                    _columnSpace = value;
                }
            }
        }

        [ValueConverter(typeof(NullableDoubleConverter), new object[] {true})]
        public double? separationSpace
        {
            get
            {
                return _separationSpace;
            }

            set
            {
                double? current = _separationSpace;
                double? next = value;
                // Same change test as rowSpace, applied to the separation space.
                if ((!(current.GetValueOrDefault() == next.GetValueOrDefault() & current.HasValue == next.HasValue) ? 0 : 1) == 0)
                {
                    _separationSpace = value;
                }
            }
        }

        /// <summary>
        /// The base receives no JSON on purpose. The base constructor runs before this body, so
        /// anything it loaded would be overwritten by the null defaults below. Loading here, after
        /// the defaults are set, lets the JSON values survive.
        /// </summary>
        public CellSizeOptions(System.Text.Json.JsonElement? json = default, bool? strictMode = default) : base(default(System.Text.Json.JsonElement?), strictMode)
        {
            _width = default(System.Nullable<double>);
            _height = default(System.Nullable<double>);
            _rowSpace = default(System.Nullable<double>);
            _columnSpace = default(System.Nullable<double>);
            _separationSpace = default(System.Nullable<double>);
            if (json.HasValue)
            {
                OptionHelper.LoadOptions<CellSizeOptions>(this, json, strictMode);
            }
        }
    }
}
