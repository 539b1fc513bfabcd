/*
 * Holds the style used to draw connector lines as a chart option that can be filled from a JSON
 * element. The constructor sets a type name and a default StyleOption. Only when JSON is supplied
 * does it then pass itself to OptionHelper.LoadOptions, so loaded values replace those defaults.
 * The style setter swaps a null for a fresh StyleOption, so the field stays non-null.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ConnectorOption : ElementOptions, IConnectorOption, ConditionOption, IChartOption
    {
        private BackgroundStyle lineStyleValue;

        [ValueConverter(typeof(ObjectConverter), new object[]{true, "_StyleOption", false, false, ErrorCode.StyleRequired})]
        public BackgroundStyle connectorLineStyle {
            get {
                return this.lineStyleValue;
            }
            set {
                int num;
                // The setter stores only on a change. A null differs from the non-null current
                // style, so it is replaced by an empty StyleOption rather than stored.
                if (this.lineStyleValue != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    if (value == null) {
                        value = new StyleOption(default(System.Nullable<System.Text.Json.JsonElement>), default(System.Nullable<bool>));
                    }
                    this.lineStyleValue = value;
                }
            }
        }

        /// <summary>
        /// The base gets no JSON, so loading happens only after the defaults below are set and
        /// cannot be overwritten by them.
        /// </summary>
        public ConnectorOption(System.Nullable<System.Text.Json.JsonElement> instance = default, System.Nullable<bool> runtime = default) : base(default(System.Nullable<System.Text.Json.JsonElement>), runtime) {
            typeName = TextResources.DecodeText("", 62901);
            this.lineStyleValue = new StyleOption(default(System.Nullable<System.Text.Json.JsonElement>), default(System.Nullable<bool>));
            int num;
            if (instance.HasValue) {
                num = 0;
            }
            else {
                num = 1;
            }
            if (num == 0) {
                OptionHelper.LoadOptions<ConnectorOption>(this, instance, runtime);
            }
        }
    }
}
