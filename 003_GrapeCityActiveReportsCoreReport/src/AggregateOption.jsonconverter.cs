/*
 * Holds one optional aggregate setting for a chart option. The constructor gives the field its
 * default first, and then, only when JSON is given, passes the instance to
 * OptionHelper.LoadOptions.
 */
#pragma warning disable
using System.Text.Json;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AggregateOption : global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.DataField, global::ColorEncoding, global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IFieldLabel, global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IChartOption
    {
        GrapeCity.DataVisualization.Options.Aggregate? _aggregate;

        /// <summary>
        /// The converter gets the Aggregate enum type along with the flag. The property stays null
        /// until something assigns it.
        /// </summary>
        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.NullableIntJsonConverter), new object[] {
            true, typeof(GrapeCity.DataVisualization.Options.Aggregate)})]
public GrapeCity.DataVisualization.Options.Aggregate? aggregate
        {
            get => _aggregate;

            set
            {
                if (_aggregate != value)
                {
                    _aggregate = value;
                }
            }
        }

        /// <summary>
        /// The base receives no JSON, so loading happens only here, after _aggregate has its
        /// default. Reversing the two steps would let the default overwrite a loaded value.
        /// </summary>
        public AggregateOption(global::System.Text.Json.JsonElement? json = null, bool? needValidation = default(bool?)) : base(default(System.Text.Json.JsonElement?), needValidation)
        {
            this._aggregate = default(GrapeCity.DataVisualization.Options.Aggregate?);
            if (json != null)
            {
                OptionHelper.LoadOptions<AggregateOption>(this, json, needValidation);
            }
        }
    }
}
