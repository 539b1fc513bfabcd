/*
 * Chart option for the IFieldAggregate interface. Unlike the other options here, it passes the
 * JSON straight to the base constructor and adds no fields.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TransformOption : OptionBase, IFieldAggregate, IChartOption
    {
        public TransformOption(System.Nullable<System.Text.Json.JsonElement> instance = default, System.Nullable<bool> runtime = default) : base(instance, runtime) {
        }

        /// <summary>
        /// Yields null unless a derived class overrides it.
        /// </summary>
        public virtual string type => default(string);
    }
}
