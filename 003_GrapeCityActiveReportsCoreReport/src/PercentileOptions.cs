/*
 * Holds the arguments for a percentile reference line, made of a value k and a percentile type. k
 * starts at 0 and the type at Exclusive before any JSON element is loaded over them.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PercentileOptions : OptionBase, IReferenceLineArguments, IChartOption
    {
        private double _percentile;
        private PercentileType _percentileType;
        [ValueConverter(typeof(NullableDoubleConverter), new object[] { false, 0 })]
        [Validator(typeof(DoubleValidator), new object[] { false, 0, 1, true })]
        public double k
        {
            get => _percentile;
            // k reads and writes the _percentile field; the input passes through a DoubleValidator
            // configured with 0 and 1, and the returned value is what is stored.
            set { value = new DoubleValidator(false, new double? ( 0 ), new double? ( 1 ), true, false).validate(value, "k", this); if ( _percentile != value) { _percentile = value; } }
        }
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(PercentileType), PercentileType.Exclusive })]
        public PercentileType percentileType
        {
            get => _percentileType;
            // Plain change check; PercentileType.Exclusive is both the constructor default and the
            // converter's fallback argument.
            set { if ( _percentileType != value) { _percentileType = value; } }
        }
        public PercentileOptions(JsonElement? element = default, bool? strictMode = default) : base(default(JsonElement?), strictMode)
        {
            // These defaults are what ReferenceLineOptions ends up with whenever its arguments are
            // unset or assigned null.
            _percentile = 0;
            _percentileType = PercentileType.Exclusive;
            if ( element.HasValue) { OptionHelper.LoadOptions<PercentileOptions>(this, element, strictMode); }
        }
    }
}
