/*
 * Describes a linear trendline with an optional intercept and a forecast option. The type property
 * reads typeName, which the constructor sets to "Linear", and ignores writes. The forecast is kept
 * non-null: the constructor starts it as a PeriodOptions built without JSON, and assigning null
 * creates another one. The intercept starts null and has no validation. OptionHelper.LoadOptions
 * runs last, and only when JSON is supplied.
 */
#pragma warning disable
using System;
using System.Text.Json;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TrendlineOption2 : global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.Trendline, global::LinearForecastOption, global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.TrendlineOption, global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ConditionOption, global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IChartOption
    {
        double? _intercept;
        global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IForecastOption _forecast;

        /// <summary>
        /// The setter is empty, so the reported type changes only through typeName.
        /// </summary>
        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.StringConverter), new object[] {
            true})]
public override string type { get => typeName; set { } }

        /// <summary>
        /// Same converter and arguments as the forecast property of TrendlineForecastOption.
        /// </summary>
        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ObjectConverter), new object[] {
            false, "_TrendlineForecastOption"})]
public global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IForecastOption forecast
        {
            get => _forecast;

            set
            {
                // This is a reference comparison on the interface type. Because the field is never
                // null, a null value always gets past it. For example, setting forecast to null
                // yields a fresh default PeriodOptions rather than null, and the previous forecast
                // object is dropped.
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

        /// <summary>
        /// No range rule applies: any double, or null, is stored. The lifted != skips the write
        /// only when both sides are equal or both are null.
        /// </summary>
        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.NullableDoubleConverter), new object[] {
            true})]
public double? intercept
        {
            get => _intercept;

            set
            {
                if (_intercept != value)
                {
                    _intercept = value;
                }
            }
        }

        public TrendlineOption2(global::System.Text.Json.JsonElement? json = null, bool? needValidation = default(bool?)) : base(default(System.Text.Json.JsonElement?), needValidation)
        {
            // typeName and both fields get their values before LoadOptions, so loading works on a
            // fully initialised instance and its results are not overwritten by these defaults.
            typeName = "Linear";
            this._intercept = default(double?);
            this._forecast = new global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.PeriodOptions(default(System.Text.Json.JsonElement?), default(bool?));
            if (json != null)
            {
                OptionHelper.LoadOptions<TrendlineOption2>(this, json, needValidation);
            }
        }
    }
}
