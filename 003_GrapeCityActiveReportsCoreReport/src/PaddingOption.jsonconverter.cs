/*
 * Holds four padding distances: left, top, right and bottom. Each is a double that starts at 0 and
 * can be read from JSON by OptionHelper.LoadOptions when the constructor receives JSON. All four
 * properties share one pattern: a NullableDoubleConverter with arguments true and 0, and a setter
 * that assigns only on change. No setter applies a range check, so negative values are stored as
 * given.
 */
#pragma warning disable
using System.Text.Json;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PaddingOption : OptionBase, Margin, IChartOption
    {
        double _left;
        double _top;
        double _right;
        double _bottom;

        /// <summary>
        /// The 0 given to the converter is the same default the constructor writes. Keep them equal
        /// if the default changes, and do the same for the other three sides.
        /// </summary>
        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.NullableDoubleConverter), new object[] {
            true, 0})]
public double left
        {
            get => _left;

            set
            {
                // For doubles, != is true when either side is NaN, so a NaN is reassigned every
                // time. The field still ends up equal to value.
                if (_left != value)
                {
                    _left = value;
                }
            }
        }

        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.NullableDoubleConverter), new object[] {
            true, 0})]
public double top
        {
            get => _top;

            set
            {
                if (_top != value)
                {
                    _top = value;
                }
            }
        }

        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.NullableDoubleConverter), new object[] {
            true, 0})]
public double right
        {
            get => _right;

            set
            {
                if (_right != value)
                {
                    _right = value;
                }
            }
        }

        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.NullableDoubleConverter), new object[] {
            true, 0})]
public double bottom
        {
            get => _bottom;

            set
            {
                if (_bottom != value)
                {
                    _bottom = value;
                }
            }
        }

        /// <summary>
        /// All four sides are zeroed before loading. An instance built without JSON therefore has
        /// no padding on any side, and values loaded afterwards are not reset.
        /// </summary>
        public PaddingOption(global::System.Text.Json.JsonElement? json = null, bool? needValidation = default(bool?)) : base(default(System.Text.Json.JsonElement?), needValidation)
        {
            this._left = 0;
            this._top = 0;
            this._right = 0;
            this._bottom = 0;
            if (json != null)
            {
                OptionHelper.LoadOptions<PaddingOption>(this, json, needValidation);
            }
        }
    }
}
