/*
 * Holds the text, background style and optional left and top offsets of a trendline equation
 * label, building on TrendlineLabel. The constructor sets defaults first. Only when a JSON element
 * is supplied does it hand the instance to OptionHelper.LoadOptions, so loaded values come after
 * the defaults.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Defines options of an equation label.
    /// </summary>
    internal class EquationOptions : TrendlineLabel, IEquationOptions, IPositioned, IChartOption
    {
        private string equationText_;
        private BackgroundStyle style_;
        private double? left_;
        private double? top_;

        /// <summary>
        /// Gets or sets equation text.
        /// </summary>
        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string equationText
        {
            get => equationText_;
            set
            {
                // Plain string inequality, so a null and a non-null value differ and either can
                // replace the other.
                if (equationText_ != value)
                    equationText_ = value;
            }
        }
        [ValueConverter(typeof(ObjectConverter), new object[] { true, "_StyleOption", false, false, ErrorCode.StyleRequired })]
        public BackgroundStyle style
        {
            get => style_;
            set
            {
                // Compared by reference, so assigning the same style instance again does nothing
                // and any other instance replaces it.
                if (!ReferenceEquals(style_, value))
                    style_ = value;
            }
        }
        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true })]
        public double? left
        {
            get => left_;
            set
            {
                var rv15_ = left_;
                var temp_ = value;
                // The expression is 0 only when the offsets differ, so the field is written only
                // on change; lifted == treats two nulls as equal, e.g. null to null skips, null to
                // 5 writes, 5 to 5 skips.
                if ((!(rv15_ == temp_) ? 0 : 1) == 0)
                    left_ = value;
            }
        }
        /// <summary>
        /// Gets or sets top offset.
        /// </summary>
        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true })]
        public double? top
        {
            get => top_;
            set
            {
                var rv15_ = top_;
                var temp_ = value;
                if ((!(rv15_ == temp_) ? 0 : 1) == 0)
                    top_ = value;
            }
        }

        public EquationOptions(JsonElement? j = null, bool? build = null) : base(null, build)
        {
            equationText_ = null;
            // Unlike the text and offsets, the style starts as a new StyleOption rather than null.
            style_ = new StyleOption(null, null);
            left_ = null;
            top_ = null;
            if (j.HasValue)
                OptionHelper.LoadOptions<EquationOptions>(this, j, build);
        }
    }
}
