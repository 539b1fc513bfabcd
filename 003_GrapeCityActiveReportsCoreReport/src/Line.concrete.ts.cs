/*
 * Defines Axis2, an option object whose only setting is the axis type, which defaults to Y in both
 * the constructor and the converter attribute.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Text.Json;
    using GrapeCity.DataVisualization.Options;

    internal class Axis2 : OptionBase, IAxisKind, IChartOption
    {
        private GrapeCity.DataVisualization.Options.AxisType type_;
        
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.AxisType), GrapeCity.DataVisualization.Options.AxisType.Y })]
        public GrapeCity.DataVisualization.Options.AxisType type {
            get {
                return this.type_;
            }
            set {
                if (this.type_ != value) {
                    this.type_ = value;
                }
            }
        }
        
        public Axis2(System.Text.Json.JsonElement? json = null, bool? odata = null) : base(default(System.Text.Json.JsonElement?), odata)
        {
            this.type_ = GrapeCity.DataVisualization.Options.AxisType.Y;
            if (json.HasValue) {
                // Runs after type_ is set, so a type in the JSON replaces Y, and its absence
                // leaves Y.
                OptionHelper.LoadOptions<Axis2>(this, json, odata);
            }
        }
    }
}
