/*
 * Holds the options of an error bar overlay, filled from a JSON element by OptionHelper after the
 * base is built without JSON. The attribute on each property names the converter used for it.
 * Properties not set from JSON keep their initializers.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Options of an error bar overlay, read from its JSON by property name.
    /// </summary>
    internal class ErrorBar : ElementOptions, IErrorBarConfig, ConditionOption, IChartOption
    {
        /// <summary>
        /// The setter discards what it is given, so assigning a type, from JSON or code, changes
        /// nothing; the getter returns typeName.
        /// </summary>
        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public override string type
        {
            get => typeName;
            set { }
        }

        [ValueConverter(typeof(ObjectConverter), new object[] { true, "_StyleOption", false, false, ErrorCode.StyleRequired })]
        public BackgroundStyle style { get; set; } = new StyleOption();

        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string label { get; set; }

        /// <summary>
        /// Defaults to true and, unlike most properties here, carries no converter attribute.
        /// </summary>
        public bool endCap { get; set; } = true;

        /// <summary>
        /// Has no initializer, so before loading it holds the enum's zero value. The
        /// StandardDeviation in the attribute is passed to the converter, not assigned here;
        /// orientation and aggregate work the same way.
        /// </summary>
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(ErrorBarErrorType), ErrorBarErrorType.StandardDeviation })]
        public ErrorBarErrorType errorType { get; set; }

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(ErrorBarDirection), ErrorBarDirection.Both })]
        public ErrorBarDirection direction { get; set; } = ErrorBarDirection.Both;

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(ErrorBarOrientation), ErrorBarOrientation.Vertical })]
        public ErrorBarOrientation orientation { get; set; }

        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true })]
        public double? value { get; set; }

        [ValueConverter(typeof(SplitStringListJsonConverter), new object[] { true })]
        public List<string> @field { get; set; }

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(DetailLevel), DetailLevel.Total })]
        public DetailLevel detailLevel { get; set; } = DetailLevel.Total;

        [ValueConverter(typeof(ValueListJsonConverter), new object[] { true })]
        public List<AggregateValue> detailKey { get; set; }

        /// <summary>
        /// Has no converter attribute and no initializer, so it stays null unless assigned.
        /// </summary>
        public List<IErrorValues> errorValues { get; set; }

        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string errorField { get; set; }

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(Aggregate), Aggregate.Sum })]
        public Aggregate aggregate { get; set; }

        public ErrorBar(JsonElement? element = default, bool? strictMode = default) : base(default(JsonElement?), strictMode)
        {
            // Set before loading, so the type getter already has a value while the options are
            // read.
            typeName = "";
            if (element.HasValue)
            {
                OptionHelper.LoadOptions<ErrorBar>(this, element, strictMode);
            }
        }
    }
}
