/*
 * Holds a range's title and its upper bound. The upper bound is exposed as the property to but
 * stored in _maximum. Both start null and are set only through the setters, or by
 * OptionHelper.LoadOptions when JSON is given.
 */
#pragma warning disable
using System.Text.Json;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TitledRangeOption : OptionBase, global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IRangeOption, global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IChartOption
    {
        string _title;
        double? _maximum;

        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.StringConverter), new object[] {
            true})]
public string title
        {
            get => _title;

            set
            {
                if (_title != value)
                {
                    _title = value;
                }
            }
        }

        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.NullableDoubleConverter), new object[] {
            true})]
public double? to
        {
            // The getter and setter both go through _maximum. This class holds no lower bound, and
            // the value is not range-checked.
            get => _maximum;

            set
            {
                if (_maximum != value)
                {
                    _maximum = value;
                }
            }
        }

        public TitledRangeOption(global::System.Text.Json.JsonElement? json = null, bool? needValidation = default(bool?)) : base(default(System.Text.Json.JsonElement?), needValidation)
        {
            // Defaults come before loading, so values from JSON are kept. Without JSON, both title
            // and to are null.
            this._title = null;
            this._maximum = default(double?);
            if (json != null)
            {
                OptionHelper.LoadOptions<TitledRangeOption>(this, json, needValidation);
            }
        }
    }
}
