/*
 * Holds a single integer row setting that starts at 2. Every set passes through an IntValidator,
 * and the value may be loaded from JSON by OptionHelper.LoadOptions.
 */
#pragma warning disable
using System.Text.Json;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class RowOption : OptionBase, IRowOption, IChartOption
    {
        int _row;

        /// <summary>
        /// The number 2 appears three times: as the converter's default argument, as the
        /// validator's second argument, and as the constructor's starting value. The validator
        /// arguments false, 2, 0, null match those used in the setter.
        /// </summary>
        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.NullableIntJsonConverter2), new object[] {
            false, 2})]
[global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValidatorAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IntValidator), new object[] {
            false, 2, 0, null})]
public int row
        {
            get => _row;

            set
            {
                value = new global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IntValidator(false, new int?(2), new int?(0), default(int?), false).validate(value, "row", this);
                if (_row != value)
                {
                    _row = value;
                }
            }
        }

        public RowOption(global::System.Text.Json.JsonElement? json = null, bool? needValidation = default(bool?)) : base(default(System.Text.Json.JsonElement?), needValidation)
        {
            // Written straight to the field, so this start value bypasses the validator.
            this._row = 2;
            if (json != null)
            {
                OptionHelper.LoadOptions<RowOption>(this, json, needValidation);
            }
        }
    }
}
