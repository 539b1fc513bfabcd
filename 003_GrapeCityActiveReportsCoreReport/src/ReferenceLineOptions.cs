/*
 * Describes a reference line on a chart axis: the axis, its style and label, a fixed value or an
 * aggregate over named fields, and the detail level and key it applies to. It also holds legend
 * text and extra arguments such as a percentile. The constructor fixes the type name and sets
 * defaults, including axis Y, detail level Total, a new StyleOption and a new PercentileOptions,
 * then loads an optional JSON element over them. The style and arguments setters keep those two
 * non-null, while label, field, detailKey, aggregate and value may stay null.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ReferenceLineOptions : ElementOptions, ReferenceLineOption, ConditionOption, IChartOption
    {
        private AxisType _axis;
        private BackgroundStyle _style;
        private ReferenceLineAggregate? _aggregate;
        private OverlayLabelOption _label;
        private object _value;
        private DetailLevel _detailLevel;
        private List<string> _field;
        private IReferenceLineArguments _arguments;
        private List<AggregateValue> _detailKey;
        private string _legendText;
        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public override string type
        {
            get => typeName;
            // The setter discards its input, so loading cannot overwrite the type name set in the
            // constructor.
            set { }
        }
        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string legendText
        {
            get => _legendText;
            set { if ( _legendText != value) { _legendText = value; } }
        }
        [ValueConverter(typeof(ValueListJsonConverter), new object[] { true })]
        public List<AggregateValue> detailKey
        {
            get => _detailKey;
            // The list is stored by reference with no null substitution, so detailKey can be null,
            // unlike ActionRuleOptions.properties.
            set { if ( _detailKey != value) { _detailKey = value; } }
        }
        [ValueConverter(typeof(SplitStringListJsonConverter), new object[] { true })]
        public List<string> field
        {
            get => _field;
            // field is read through SplitStringListJsonConverter and stays null, the constructor
            // default, when nothing is loaded.
            set { if ( _field != value) { _field = value; } }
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
            set { if ( _style != value) { value ??= new StyleOption(); _style = value; } }
        }
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(ReferenceLineAggregate) })]
        public ReferenceLineAggregate? aggregate
        {
            get => _aggregate;
            // aggregate is nullable and starts null; the lifted comparison treats null to null as
            // unchanged and skips the write.
            set { var oldValue = _aggregate; var newValue = value; if ( !( oldValue == newValue) ) { _aggregate = value; } }
        }
        public object value
        {
            get => _value;
            // Compared as object references, so a freshly boxed equal number still counts as a
            // change and is reassigned.
            set { if ( _value != value) { _value = value; } }
        }
        [ValueConverter(typeof(TextConverter), new object[] { true })]
        public OverlayLabelOption label
        {
            get => _label;
            // No null substitution here: label stays null until something is assigned, unlike
            // style and arguments.
            set { if ( value != _label) { _label = value; } }
        }
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(DetailLevel), DetailLevel.Total })]
        public DetailLevel detailLevel
        {
            get => _detailLevel;
            set { if ( _detailLevel != value) { _detailLevel = value; } }
        }
        [ValueConverter(typeof(ObjectConverter), new object[] { false, "_ReferenceLineOverlayArgumentsOption" })]
        public IReferenceLineArguments arguments
        {
            get => _arguments;
            // A null assignment installs a new PercentileOptions, so arguments always holds an
            // object whose k is 0 and type Exclusive unless loading sets them.
            set { if ( _arguments != value) { value ??= new PercentileOptions(); _arguments = value; } }
        }
        public ReferenceLineOptions(JsonElement? element = default, bool? strictMode = default) : base(default(JsonElement?), strictMode)
        {
            typeName = TextResources.DecodeText("", 61024);
            _detailKey = null;
            _style = new StyleOption();
            _axis = AxisType.Y;
            _label = null;
            _aggregate = null;
            _legendText = null;
            _arguments = new PercentileOptions();
            _value = null;
            _detailLevel = DetailLevel.Total;
            _field = null;
            // Loading runs last so values from the element replace every default set above.
            if ( element.HasValue) { OptionHelper.LoadOptions<ReferenceLineOptions>(this, element, strictMode); }
        }
    }
}
