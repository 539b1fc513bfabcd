/*
 * Keeps a minimum and a maximum lightness, defaulting to 0.25 and 0.75. Each setter passes the
 * incoming value through a DoubleValidator and stores what that validator returns. The constructor
 * writes the defaults straight to the fields, bypassing validation, then loads JSON through
 * OptionHelper.LoadOptions when given. The two setters check each value on its own; neither
 * compares the minimum with the maximum.
 */
#pragma warning disable
using System.Text.Json;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LightnessRangeOption : OptionBase, ILightnessRange, IChartOption
    {
        double _minLightness;
        double _maxLightness;

        /// <summary>
        /// The converter default 0.25 must match the constructor's _minLightness. The validator
        /// attribute arguments false, 0, 1, true match the first four the setter passes to
        /// DoubleValidator, so edit the attributes and the setter together.
        /// </summary>
        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.NullableDoubleConverter), new object[] {
            false, 0.25})]
[global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValidatorAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.DoubleValidator), new object[] {
            false, 0, 1, true})]
public double minLightness
        {
            get => _minLightness;

            set
            {
                // The validator's return value is stored, not the raw input, so the validator
                // decides what ends up in the field. It also receives the property name and this
                // instance.
                value = new global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.DoubleValidator(false, new double?(0), new double?(1), true, false).validate(value, "minLightness", this);
                if (_minLightness != value)
                {
                    _minLightness = value;
                }
            }
        }

        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.NullableDoubleConverter), new object[] {
            false, 0.75})]
[global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValidatorAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.DoubleValidator), new object[] {
            false, 0, 1, true})]
public double maxLightness
        {
            get => _maxLightness;

            set
            {
                // Same validator arguments as minLightness; only the property name and the 0.75
                // default differ.
                value = new global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.DoubleValidator(false, new double?(0), new double?(1), true, false).validate(value, "maxLightness", this);
                if (_maxLightness != value)
                {
                    _maxLightness = value;
                }
            }
        }

        public LightnessRangeOption(global::System.Text.Json.JsonElement? json = null, bool? needValidation = default(bool?)) : base(default(System.Text.Json.JsonElement?), needValidation)
        {
            // These direct field writes skip the validator, so the defaults are not checked here.
            this._minLightness = 0.25;
            this._maxLightness = 0.75;
            if (json != null)
            {
                OptionHelper.LoadOptions<LightnessRangeOption>(this, json, needValidation);
            }
        }
    }
}
