/*
 * Carries two connector settings: a flag for drawing connector lines and their line style, both
 * loadable from JSON. The constructor starts with the flag off and the style at its default. It
 * calls OptionHelper.LoadOptions only when an instance is given, so loaded values override those
 * starting values. Both setters write their field only when the new value differs.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ConnectorSettings : OptionBase, IConnectorSettings, IChartOption
    {
        private bool showConnectorLines;

        private BackgroundStyle lineStyleValue;

        [ValueConverter(typeof(NullableBoolJsonConverter), new object[]{true, false})]
        public bool connectorLines {
            get {
                return this.showConnectorLines;
            }
            set {
                int num;
                if (this.showConnectorLines != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    this.showConnectorLines = value;
                }
            }
        }

        [ValueConverter(typeof(ObjectConverter), new object[]{true, "_StyleOption", false, false, ErrorCode.StyleRequired})]
        public BackgroundStyle connectorLineStyle {
            get {
                return this.lineStyleValue;
            }
            set {
                int num;
                // Unlike the style setter in ConnectorOption, this one stores a null as is.
                // connectorLineStyle is therefore null after construction unless JSON or a caller
                // sets it.
                if (this.lineStyleValue != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    this.lineStyleValue = value;
                }
            }
        }

        /// <summary>
        /// The base receives no JSON, so LoadOptions runs only after the defaults below are in
        /// place.
        /// </summary>
        public ConnectorSettings(System.Nullable<System.Text.Json.JsonElement> instance = default, System.Nullable<bool> runtime = default) : base(default(System.Nullable<System.Text.Json.JsonElement>), runtime) {
            this.showConnectorLines = false;
            // BackgroundStyle accepts a null check and a StyleOption elsewhere, so it is a
            // reference type and this default is null.
            this.lineStyleValue = default(BackgroundStyle);
            int num;
            if (instance.HasValue) {
                num = 0;
            }
            else {
                num = 1;
            }
            if (num == 0) {
                OptionHelper.LoadOptions<ConnectorSettings>(this, instance, runtime);
            }
        }
    }
}
