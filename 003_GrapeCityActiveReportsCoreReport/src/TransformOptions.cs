/*
 * Names the series to transform and the transformation type; both stay null until they are set or
 * loaded from JSON via OptionHelper.LoadOptions. The names list sits in a protected field behind a
 * virtual property, so derived classes can reach or override it.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Represents options for series transformations.
    /// </summary>
    internal class TransformOptions : OptionBase, DataDefinition, IChartOption
    {
        protected List<string> namesValue;
        private TransformType? type_;

        /// <summary>
        /// Gets or sets names of series that will be transformed.
        /// </summary>
        [ValueConverter(typeof(StringListConverter), new object[] { true })]
        [Validator(typeof(StringListValidator), new object[] { true, true })]
        public virtual List<string> names
        {
            get => namesValue;
            set
            {
                // The StringListValidator result is stored only when it is a different list
                // instance; passing the same list back, even after editing it, leaves the field as
                // it is.
                value = new StringListValidator(true, true, false, true, true, null).validate(value, "names", this);
                if (!ReferenceEquals(namesValue, value))
                    namesValue = value;
            }
        }
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(TransformType) })]
        public TransformType? type
        {
            get => type_;
            set
            {
                var rv15_ = type_;
                var temp_ = value;
                // Written only when the nullable types differ; two nulls count as equal, so null
                // to null skips.
                if ((!(rv15_ == temp_) ? 0 : 1) == 0)
                    type_ = value;
            }
        }

        public TransformOptions(JsonElement? j = null, bool? build = null) : base(null, build)
        {
            namesValue = null;
            type_ = null;
            if (j.HasValue)
                OptionHelper.LoadOptions<TransformOptions>(this, j, build);
        }
    }
}
