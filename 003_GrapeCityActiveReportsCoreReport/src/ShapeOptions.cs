/*
 * Describes a shape overlay with a width, a height and an optional rotation angle. The constructor
 * fixes the type name, starts width and height at 0 and angle at null. It then loads an optional
 * JSON element over those values.
 */
using System;
using System.Text.Json;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ShapeOptions : Annotation2, ChartOverlay, ISizedLabel, IAnnotation2, ConditionOption, IChartOption
    {
        private double _width;
        private double _height;
        private double? _angle;
        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public override string type
        {
            get => typeName;
            // Input is ignored; type always returns the name set in the constructor.
            set { }
        }
        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true, 0 })]
        [Validator(typeof(DoubleValidator), new object[] { false, 0, null, true })]
        public double height
        {
            get => _height;
            // The value passes through a DoubleValidator built with false, 0, null and true as in
            // the attribute, plus a final false, and the returned value is stored; width does the
            // same.
            set { value = new DoubleValidator(false, new double? ( 0 ), null, true, false).validate(value, "height", this); if ( _height != value) { _height = value; } }
        }
        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true, 0 })]
        [Validator(typeof(DoubleValidator), new object[] { false, 0, null, true })]
        public double width
        {
            get => _width;
            set { value = new DoubleValidator(false, new double? ( 0 ), null, true, false).validate(value, "width", this); if ( _width != value) { _width = value; } }
        }
        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true })]
        public double? angle
        {
            get => _angle;
            // angle is nullable and null by default; null to null skips the write, and any numeric
            // change is stored.
            set { var oldValue = _angle; var newValue = value; if ( !( oldValue == newValue) ) { _angle = value; } }
        }
        public ShapeOptions(JsonElement? element = default, bool? strictMode = default) : base(default(JsonElement?), strictMode)
        {
            typeName = TextResources.DecodeText("", 63332);
            // Width and height are non-nullable here and start at 0, unlike ChartSizeOptions,
            // where they start null.
            _height = 0;
            _angle = null;
            _width = 0;
            if ( element.HasValue) { OptionHelper.LoadOptions<ShapeOptions>(this, element, strictMode); }
        }
    }
}
