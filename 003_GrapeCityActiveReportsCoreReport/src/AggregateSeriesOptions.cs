namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    using System.Text.Json;
    using GrapeCity.DataVisualization.Options;

    /// <summary>
    /// Options for an aggregate transform: which aggregate to apply, the field to aggregate and the
    /// name of the output field.
    /// </summary>
    internal class AggregateSeriesOptions :
        OptionBase,
        IAggregateOperation,
        IChartOption {
        /// <summary>
        /// Gets or sets the aggregate function.
        /// </summary>
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(Aggregate), Aggregate.Count })]
        public Aggregate Operation { get; set; }

        /// <summary>
        /// Gets or sets the optional field to be aggregated.
        /// </summary>
        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string field { get; set; }

        /// <summary>
        /// Gets or sets the optional new field name where the aggregated values will be placed.
        /// </summary>
        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string outputAs { get; set; }

        /// <summary>
        /// Creates the options and loads them from the json element when one is given.
        /// </summary>
        /// <param name="jse">The json element.</param>
        /// <param name="itar">The optional flag passed on to the base options and the loader.</param>
        public AggregateSeriesOptions(JsonElement? jse = default(JsonElement?), bool? itar = default(bool?)) : base(default(JsonElement?), itar) {
            // The defaults are set before loading so that values missing from the json keep Count
            // and null fields.
            Operation = Aggregate.Count;
            outputAs = default(string);
            field = default(string);
            // Only loads when an element is given; the base constructor always receives no
            // element, so loading happens here after the defaults are set.
            if (!(!jse.HasValue)) {
                OptionHelper.LoadOptions<AggregateSeriesOptions>(this, jse, itar);
            }
        }
    }
}
