/*
 * Describes a trendline with the type name "Exponential" that owns a forecast option. The forecast
 * is never left null: the constructor creates a PeriodOptions without JSON, and the setter swaps
 * in a new one whenever null is assigned. The type property only mirrors typeName and ignores
 * assignment. After these defaults, OptionHelper.LoadOptions fills the instance when JSON is
 * given.
 */
#pragma warning disable
using System;
using System.Text.Json;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TrendlineForecastOption : global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.Trendline, global::QuadraticFitOption, global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.TrendlineOption, global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ConditionOption, global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IChartOption
    {
        global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IForecastOption _forecast;

        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.StringConverter), new object[] {
            true})]
public override string type { get => typeName; set { } }

        /// <summary>
        /// The ObjectConverter gets false and a string key. The same pair appears on the forecast
        /// property of TrendlineOption2.
        /// </summary>
        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ObjectConverter), new object[] {
            false, "_TrendlineForecastOption"})]
public global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IForecastOption forecast
        {
            get => _forecast;

            set
            {
                // Interface comparison is by reference. Since _forecast is never null, assigning
                // null always passes this check and replaces the current forecast with a fresh
                // PeriodOptions, dropping the old one. Assigning the same instance does nothing.
                if (_forecast != value)
                {
                    if (value == null)
                    {
                        _forecast = new global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.PeriodOptions(default(System.Text.Json.JsonElement?), default(bool?));
                        return;
                    }
                    _forecast = value;
                }
            }
        }

        public TrendlineForecastOption(global::System.Text.Json.JsonElement? json = null, bool? needValidation = default(bool?)) : base(default(System.Text.Json.JsonElement?), needValidation)
        {
            typeName = "Exponential";
            // Creating the default here keeps the getter from returning null even when no JSON is
            // loaded.
            this._forecast = new global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.PeriodOptions(default(System.Text.Json.JsonElement?), default(bool?));
            if (json != null)
            {
                OptionHelper.LoadOptions<TrendlineForecastOption>(this, json, needValidation);
            }
        }
    }
}
