/*
 * Holds the tracker type, which defaults to CrossY, and an optional background style for a chart
 * tracker. Defaults are set first. When JSON is supplied, OptionHelper.LoadOptions is then called
 * on the instance.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Defines tracker options.
    /// </summary>
    internal class TrackerOptions : OptionBase, ITracker, IChartOption
    {
        private TrackerType type_;
        private BackgroundStyle style_;

        /// <summary>
        /// Gets or sets the type of tracker to be displayed.
        /// </summary>
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(TrackerType), TrackerType.CrossY })]
        public TrackerType type
        {
            get => type_;
            set
            {
                // Enum Equals compares by value, so setting the current type again leaves the
                // field untouched.
                if (!type_.Equals(value))
                    type_ = value;
            }
        }
        [ValueConverter(typeof(ObjectConverter), new object[] { true, "_StyleOption", false, false, ErrorCode.StyleRequired })]
        public BackgroundStyle style
        {
            get => style_;
            set
            {
                // Reference comparison: only a different style instance is stored.
                if (!ReferenceEquals(style_, value))
                    style_ = value;
            }
        }

        public TrackerOptions(JsonElement? j = null, bool? build = null) : base(null, build)
        {
            type_ = TrackerType.CrossY;
            // Unlike the equation label, the tracker style starts null, even though its
            // ObjectConverter attribute carries ErrorCode.StyleRequired.
            style_ = null;
            if (j.HasValue)
                OptionHelper.LoadOptions<TrackerOptions>(this, j, build);
        }
    }
}
