/*
 * Adds an icon color to the style settings inherited from StyleOption. The color starts null and
 * is set only by the setter or, when JSON is passed, by OptionHelper.LoadOptions.
 */
#pragma warning disable
using System.Text.Json;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class IconColorOption : StyleOption, global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IIconOption, global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.BackgroundStyle, global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IChartOption
    {
        global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IColorOption _iconColor;

        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ColorOptionConverter), new object[] {
            true})]
public global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IColorOption iconColor
        {
            get => _iconColor;

            set
            {
                // IColorOption is an interface type, so this compares references. Any other
                // instance, even an equal one, replaces the stored color.
                if (this._iconColor != value)
                {
                    this._iconColor = value;
                }
            }
        }

        /// <summary>
        /// The base is built without JSON, and loading happens here after the default null is
        /// assigned, so a loaded color is not cleared afterwards.
        /// </summary>
        public IconColorOption(global::System.Text.Json.JsonElement? json = null, bool? needValidation = default(bool?)) : base(default(System.Text.Json.JsonElement?), needValidation)
        {
            this._iconColor = default(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IColorOption);
            if (json != null)
            {
                OptionHelper.LoadOptions<IconColorOption>(this, json, needValidation);
            }
        }
    }
}
