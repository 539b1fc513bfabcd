/*
 * Holds the settings of a chart data label: shape, relative angle, angle, placement, position,
 * offset and connecting line style. Each is kept in a private field behind a property whose setter
 * assigns only when the new value differs. The constructor first resets every field to its
 * default, with placement Auto, position Outside and the rest null. Only after that, if JSON is
 * supplied, does OptionHelper.LoadOptions fill the instance. Each property carries a
 * ValueConverterAttribute that names a converter type and its arguments.
 */
#pragma warning disable
using System.Text.Json;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DataLabelOption : global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AnnotationOptionBase, global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IMultiFunctionalDataLabelOption, global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ILabelBase, global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IChartOption
    {
        /// <summary>
        /// After construction these fields are written only by the property setters below.
        /// </summary>
        string _offset;
        GrapeCity.DataVisualization.Options.Placement _placement;
        GrapeCity.DataVisualization.Options.AnnotationPosition _position;
        double? _relativeAngle;
        double? _angle;
        GrapeCity.DataVisualization.Options.DataLabelShapeType? _shape;
        global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.BackgroundStyle _connectingLineStyle;

        /// <summary>
        /// The converter is given the DataLabelShapeType enum type. The property is nullable and
        /// stays null until it is set.
        /// </summary>
        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.NullableIntJsonConverter), new object[] {
            true, typeof(GrapeCity.DataVisualization.Options.DataLabelShapeType)})]
public GrapeCity.DataVisualization.Options.DataLabelShapeType? shape
        {
            get => _shape;

            set
            {
                // Lifted nullable equality means null to null skips the assignment. Either way the
                // field ends up equal to value.
                if (_shape != value)
                {
                    _shape = value;
                }
            }
        }

        /// <summary>
        /// relativeAngle and angle use the same nullable double converter with the single flag
        /// true. Both start null, and neither setter applies a range check.
        /// </summary>
        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.NullableDoubleConverter), new object[] {
            true})]
public double? relativeAngle
        {
            get => _relativeAngle;

            set
            {
                if (_relativeAngle != value)
                {
                    _relativeAngle = value;
                }
            }
        }

        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.NullableDoubleConverter), new object[] {
            true})]
public double? angle
        {
            get => _angle;

            set
            {
                if (_angle != value)
                {
                    _angle = value;
                }
            }
        }

        /// <summary>
        /// The third converter argument, Placement.Auto, is the same value the constructor assigns
        /// to _placement. Change both together so the two defaults stay equal.
        /// </summary>
        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.NullableIntJsonConverter), new object[] {
            true, typeof(GrapeCity.DataVisualization.Options.Placement), GrapeCity.DataVisualization.Options.Placement.Auto})]
public GrapeCity.DataVisualization.Options.Placement placement
        {
            get => _placement;

            set
            {
                if (_placement != value)
                {
                    _placement = value;
                }
            }
        }

        /// <summary>
        /// Outside here likewise matches the constructor default for _position. Placement and
        /// position are non-nullable, so unlike shape they always hold an enum value.
        /// </summary>
        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.NullableIntJsonConverter), new object[] {
            true, typeof(GrapeCity.DataVisualization.Options.AnnotationPosition), GrapeCity.DataVisualization.Options.AnnotationPosition.Outside})]
public GrapeCity.DataVisualization.Options.AnnotationPosition position
        {
            get => _position;

            set
            {
                if (_position != value)
                {
                    _position = value;
                }
            }
        }

        /// <summary>
        /// Here the converter gets false, where every other property of this class passes true.
        /// String != compares contents, so assigning an equal but distinct string keeps the stored
        /// instance.
        /// </summary>
        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.StringConverter), new object[] {
            false})]
public string offset
        {
            get => _offset;

            set
            {
                if (_offset != value)
                {
                    _offset = value;
                }
            }
        }

        /// <summary>
        /// BackgroundStyle is an interface type, so != compares references. A different object with
        /// equal contents still replaces the stored one.
        /// </summary>
        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.StrokeConverter), new object[] {
            true})]
public global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.BackgroundStyle connectingLineStyle
        {
            get => _connectingLineStyle;

            set
            {
                if (_connectingLineStyle != value)
                {
                    _connectingLineStyle = value;
                }
            }
        }

        /// <summary>
        /// The base receives no JSON, and loading runs after all seven fields hold their defaults,
        /// so a loaded value is never overwritten by them. Without JSON the instance keeps exactly
        /// these defaults.
        /// </summary>
        public DataLabelOption(global::System.Text.Json.JsonElement? json = null, bool? needValidation = default(bool?)) : base(default(System.Text.Json.JsonElement?), needValidation)
        {
            this._offset = null;
            this._placement = GrapeCity.DataVisualization.Options.Placement.Auto;
            this._position = GrapeCity.DataVisualization.Options.AnnotationPosition.Outside;
            this._relativeAngle = default(double?);
            this._angle = default(double?);
            this._shape = default(GrapeCity.DataVisualization.Options.DataLabelShapeType?);
            // The default of this interface type is null, so no connecting line style exists until
            // one is assigned or loaded.
            this._connectingLineStyle = default(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.BackgroundStyle);
            if (json != null)
            {
                OptionHelper.LoadOptions<DataLabelOption>(this, json, needValidation);
            }
        }
    }
}
