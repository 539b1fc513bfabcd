/*
 * Describes a range along a chart axis with an optional start and end, an axis choice and a
 * background style. The constructor fixes the type name and sets defaults: axis Y, a new
 * StyleOption, and open start and end. It then loads any supplied JSON element over them.
 */
using System;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AxisRangeOptions : ElementOptions, ReferenceBandOption, ConditionOption, IChartOption
    {
        private AxisType _axis;
        private BackgroundStyle _style;
        private double? _start;
        private double? _end;
        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public override string type
        {
            get => typeName;
            // Writes are discarded, so type always reads back the name fixed in the constructor,
            // even when loaded data carries another value.
            set { }
        }
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(AxisType), AxisType.Y })]
        public AxisType axis
        {
            get => _axis;
            set { if ( _axis != value) { _axis = value; } }
        }
        [ValueConverter(typeof(ObjectConverter), new object[] { true, "_StyleOption", false, false, ErrorCode.StyleRequired })]
        public BackgroundStyle style
        {
            get => _style;
            // A null assignment becomes a new StyleOption, so style stays non-null; setting null
            // on an existing style swaps in a fresh default rather than clearing it.
            set { if ( _style != value) { value ??= new StyleOption(); _style = value; } }
        }
        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true })]
        public double? start
        {
            get => _start;
            // Lifted nullable comparison: null to null counts as equal and skips the write, while
            // null to 5 or 5 to 7 stores the new value; end behaves the same.
            set { var oldValue = _start; var newValue = value; if ( !( oldValue == newValue) ) { _start = value; } }
        }
        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true })]
        public double? end
        {
            get => _end;
            set { var oldValue = _end; var newValue = value; if ( !( oldValue == newValue) ) { _end = value; } }
        }
        /// <summary>
        /// Passing no element to the base defers loading until the defaults below are set, so
        /// loaded values overwrite defaults and not the reverse.
        /// </summary>
        public AxisRangeOptions(JsonElement? element = default, bool? strictMode = default) : base(default(JsonElement?), strictMode)
        {
            typeName = TextResources.DecodeText("", 60186);
            _axis = AxisType.Y;
            _style = new StyleOption();
            _end = null;
            _start = null;
            if ( element.HasValue) { OptionHelper.LoadOptions<AxisRangeOptions>(this, element, strictMode); }
        }
    }
}
