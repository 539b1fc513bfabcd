/*
 * Holds the size and grouping settings of a bar-style chart: five nullable fractions, a list of
 * bar groups and a waterfall connector object, optionally filled from a JSON element. Each numeric
 * setter passes the incoming value through a NullableDoubleValidator, using the same bounds as its
 * Validator attribute, and stores the returned value only when it differs from the current one.
 * The constructor runs the base constructor and field initializers first, then calls
 * OptionHelper.LoadOptions only when JSON is supplied.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.ActiveReports.Core.Data.ExpressionInfo;
using GrapeCity.ActiveReports.Core.Rdl;
using GrapeCity.ActiveReports.Core.Rendering;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Defines options for displaying different chart types.
    /// </summary>
    internal class BarChartOptions : OptionBase, IChartOptionsSerializable, IChartOption
    {
        /// <summary>
        /// Defines the width of the bottom.
        /// </summary>
        [ValueConverter(typeof(NullableDoubleConverter), true)]
        [Validator(typeof(NullableDoubleValidator), false, 0, 1, true)]
        public double? bottomWidth
        {
            get => bottomWidthValue;
            set
            {
                // The validator's result, not the raw argument, is what gets stored, so whatever
                // the validator returns for a given input is the value the getter later reports.
                value = new NullableDoubleValidator(false, 0, 1, true, false, false, false).validate(value, "WaterfallFunnel.Settings.Size.TopWidth", this);
                // A change is detected by comparing both the underlying number and HasValue. For
                // example, null and 0 share GetValueOrDefault() == 0, but their HasValue flags
                // differ, so switching between them still counts as a change. The
                // non-short-circuit & evaluates both comparisons, which gives the same result
                // here.
                if (!(bottomWidthValue.GetValueOrDefault() == value.GetValueOrDefault() & bottomWidthValue.HasValue == value.HasValue)) bottomWidthValue = value;
            }
        }

        /// <summary>
        /// Backing field starts as null, meaning no width has been set, until a setter or the JSON
        /// load assigns one.
        /// </summary>
        private double? bottomWidthValue;
        /// <summary>
        /// Defines the width of the top.
        /// </summary>
        [ValueConverter(typeof(NullableDoubleConverter), true)]
        [Validator(typeof(NullableDoubleValidator), false, 0, 1, true)]
        public double? topWidth
        {
            get => topWidthValue;
            set
            {
                value = new NullableDoubleValidator(false, 0, 1, true, false, false, false).validate(value, "WaterfallFunnel.Settings.Size.TopWidth", this);
                if (!(topWidthValue.GetValueOrDefault() == value.GetValueOrDefault() & topWidthValue.HasValue == value.HasValue)) topWidthValue = value;
            }
        }

        private double? topWidthValue;
        /// <summary>
        /// Height of the neck of the funnel, defined as a percent of height.
        /// </summary>
        [ValueConverter(typeof(NullableDoubleConverter), true)]
        [Validator(typeof(NullableDoubleValidator), false, 0, 1, true)]
        public double? neckHeight
        {
            get => neckHeightValue;
            set
            {
                // Same pattern as the width setters: the bounds 0 to 1 express the neck height as
                // a fraction of the chart height.
                value = new NullableDoubleValidator(false, 0, 1, true, false, false, false).validate(value, "WaterfallFunnel.Settings.Size.NeckHeight", this);
                if (!(neckHeightValue.GetValueOrDefault() == value.GetValueOrDefault() & neckHeightValue.HasValue == value.HasValue)) neckHeightValue = value;
            }
        }

        private double? neckHeightValue;
        /// <summary>
        /// Size, defined as a percent of width, of the inside gap between two objects on the axis of values.
        /// </summary>
        [ValueConverter(typeof(NullableDoubleConverter), true)]
        [Validator(typeof(NullableDoubleValidator), false, 0, 1, true)]
        public double? width
        {
            get => widthValue;
            set
            {
                value = new NullableDoubleValidator(false, 0, 1, true, false, false, false).validate(value, "WaterfallFunnel.Settings.Size.Width", this);
                if (!(widthValue.GetValueOrDefault() == value.GetValueOrDefault() & widthValue.HasValue == value.HasValue)) widthValue = value;
            }
        }

        private double? widthValue;
        /// <summary>
        /// Defines the overlay using the size of objects as a percent of width.
        /// </summary>
        [ValueConverter(typeof(NullableDoubleConverter), true)]
        [Validator(typeof(NullableDoubleValidator), false, -1, 1, true)]
        public double? overlap
        {
            get => overlapValue;
            set
            {
                // Overlap is the only option whose range includes negative values, from -1 to 1,
                // in both the attribute and the validator call.
                value = new NullableDoubleValidator(false, -1, 1, true, false, false, false).validate(value, "WaterfallFunnel.Settings.Size.Overlap", this);
                if (!(overlapValue.GetValueOrDefault() == value.GetValueOrDefault() & overlapValue.HasValue == value.HasValue)) overlapValue = value;
            }
        }

        private double? overlapValue;
        /// <summary>
        /// Bar Groups Option
        /// </summary>
        [ValueConverter(typeof(ItemListJsonConverter), false, "_BarGroupOption")]
        public List<IClusterBar> groups
        {
            get => groupsValue;
            // After any assignment, groups is never null. Assigning null replaces the list with a
            // new empty one, and assigning the list already held does nothing.
            set { if (!ReferenceEquals(groupsValue, value)) if ((groupsValue = value) == null) groupsValue = new List<IClusterBar>(); }
        }

        /// <summary>
        /// Initialized eagerly so that callers can add groups without a null check, even when no
        /// JSON is loaded.
        /// </summary>
        private List<IClusterBar> groupsValue = new List<IClusterBar>();
        /// <summary>
        /// Defines options for displaying different chart types.
        /// Instance of WaterfallOption class
        /// </summary>
        [ValueConverter(typeof(ObjectConverter), false, "_WaterfallOption", false, true)]
        public IConnectorSettings waterfall
        {
            get => waterfallValue;
            // Unlike groups, waterfall accepts null and keeps it, so readers must handle a missing
            // connector object.
            set { if (!ReferenceEquals(waterfallValue, value)) waterfallValue = value; }
        }

        private IConnectorSettings waterfallValue;

        public BarChartOptions(JsonElement? json = null, bool? levelIgnoringComputing = null) : base(null, levelIgnoringComputing)
        {
            // With no JSON, every numeric option stays null, groups stays empty and waterfall
            // stays null.
            if (json.HasValue) OptionHelper.LoadOptions<BarChartOptions>(this, json, levelIgnoringComputing);
        }
    }
}
