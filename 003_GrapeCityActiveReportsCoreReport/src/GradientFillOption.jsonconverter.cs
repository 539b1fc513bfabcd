/*
 * Describes a linear gradient fill as a list of color stops plus an angle. The constructor sets an
 * empty stop list and an angle of 180, then loads JSON through OptionHelper.LoadOptions when JSON
 * is given. The type property is fixed: its getter always returns the default ColorOptionType and
 * its setter discards input.
 */
#pragma warning disable
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class GradientFillOption : OptionBase, global::LinearGradientOption, IColorOption, IChartOption
    {
        List<global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IGradientStop> _colorStops;
        double _angle;

        public GrapeCity.DataVisualization.Options.ColorOptionType type { get => default(GrapeCity.DataVisualization.Options.ColorOptionType); set { } }

        /// <summary>
        /// != compares list references, so a different list holding the same stops still replaces
        /// the stored one. Changing items inside the list bypasses this setter entirely.
        /// </summary>
        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ColorStopListConverter), new object[] {
            true})]
public List<global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IGradientStop> colorStops
        {
            get => _colorStops;

            set
            {
                if (this._colorStops != value)
                {
                    _colorStops = value;
                }
            }
        }

        /// <summary>
        /// The 180 passed to the angle converter equals the constructor default, so keep the two in
        /// step.
        /// </summary>
        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.GradientAngleJsonConverter), new object[] {
            true, 180})]
public double angle
        {
            get => _angle;

            set
            {
                if (_angle != value)
                {
                    _angle = value;
                }
            }
        }

        public GradientFillOption(global::System.Text.Json.JsonElement? json = null, bool? strictMode = default(bool?)) : base(default(System.Text.Json.JsonElement?), strictMode)
        {
            // Starting with an empty list rather than null lets stops be added without a null
            // check.
            this._colorStops = new List<global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IGradientStop>();
            this._angle = 180;
            if (json != null)
            {
                OptionHelper.LoadOptions<GradientFillOption>(this, json, strictMode);
            }
        }
    }
}
