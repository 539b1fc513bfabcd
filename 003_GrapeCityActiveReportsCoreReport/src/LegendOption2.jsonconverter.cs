/*
 * Holds a plot name and an optional legend type for a series item. Both start null and are filled
 * from JSON by OptionHelper.LoadOptions when the constructor receives JSON.
 */
#pragma warning disable
using System.Text.Json;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendOption2 : OptionBase, SeriesItem
    {
        string _plotName;
        GrapeCity.DataVisualization.Options.LegendType? _type;

        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.StringConverter), new object[] {
            true})]
public string plotName
        {
            get => _plotName;

            set
            {
                // String != compares contents, so an equal string does not replace the stored
                // instance, while null and non-null always differ.
                if (_plotName != value)
                {
                    _plotName = value;
                }
            }
        }

        /// <summary>
        /// The converter is told the LegendType enum type. The property is nullable and stays null
        /// until a value is set.
        /// </summary>
        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.NullableIntJsonConverter), new object[] {
            true, typeof(GrapeCity.DataVisualization.Options.LegendType)})]
public GrapeCity.DataVisualization.Options.LegendType? type
        {
            get => _type;

            set
            {
                if (_type != value)
                {
                    _type = value;
                }
            }
        }

        /// <summary>
        /// Defaults are assigned before LoadOptions, so values read from JSON survive. Without JSON
        /// both properties stay null.
        /// </summary>
        public LegendOption2(global::System.Text.Json.JsonElement? json = null, bool? needValidation = default(bool?)) : base(default(System.Text.Json.JsonElement?), needValidation)
        {
            this._plotName = null;
            this._type = default(GrapeCity.DataVisualization.Options.LegendType?);
            if (json != null)
            {
                OptionHelper.LoadOptions<LegendOption2>(this, json, needValidation);
            }
        }
    }
}
