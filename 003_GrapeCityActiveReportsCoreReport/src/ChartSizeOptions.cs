/*
 * Carries an optional width and height and a flag for showing rankflow labels on null values, with
 * plain get and set methods beside the properties. Width and height start null and the flag starts
 * false, and any JSON element is loaded after these defaults.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ChartSizeOptions : DataLabelOption2, RankflowPlotConfig, DataLabelOptions2, ILabelBase, IChartOption, IRankflowLabelProperties, ILabelPositionProperties, ILabelProperties
    {
        private double? _width;
        private double? _height;
        private bool _showNullRankflowLabel;
        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true })]
        [Validator(typeof(NullableDoubleValidator), new object[] { true, 0 })]
        public double? width
        {
            get => _width;
            // The input goes through a NullableDoubleValidator built with true and 0 as the
            // attribute declares, and the validator's result, not the raw input, is stored; height
            // follows the same path.
            set { value = new NullableDoubleValidator(true, new double? ( 0 ), null, false, false, false, false).validate(value, "width", this); if ( _width != value) { _width = value; } }
        }
        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true })]
        [Validator(typeof(NullableDoubleValidator), new object[] { true, 0 })]
        public double? height
        {
            get => _height;
            set { value = new NullableDoubleValidator(true, new double? ( 0 ), null, false, false, false, false).validate(value, "height", this); if ( _height != value) { _height = value; } }
        }
        /// <summary>
        /// The converter is given true and false as its arguments, matching the false this flag
        /// starts with in the constructor.
        /// </summary>
        [ValueConverter(typeof(NullableBoolJsonConverter), new object[] { true, false })]
        public bool showNullRankflowLabel
        {
            get => _showNullRankflowLabel;
            set { if ( _showNullRankflowLabel != value) { _showNullRankflowLabel = value; } }
        }
        /// <summary>
        /// These methods read and write the fields directly, so the setters bypass the validator
        /// that the width and height properties apply.
        /// </summary>
        public double? _getWidth() => _width;
        public void _setWidth(double? width) { _width = width; }
        public double? _getHeight() => _height;
        public void _setHeight(double? height) { _height = height; }
        public bool _getShowNullRankflowLabel() => _showNullRankflowLabel;
        public void _setShowNullRankflowLabel(bool show) { _showNullRankflowLabel = show; }
        public ChartSizeOptions(JsonElement? element = default, bool? strictMode = default) : base(default(JsonElement?), strictMode)
        {
            _width = null;
            _height = null;
            _showNullRankflowLabel = false;
            // Loading runs last, after the base was given no element, so JSON values overwrite the
            // null and false defaults.
            if ( element.HasValue) { OptionHelper.LoadOptions<ChartSizeOptions>(this, element, strictMode); }
        }
    }
}
