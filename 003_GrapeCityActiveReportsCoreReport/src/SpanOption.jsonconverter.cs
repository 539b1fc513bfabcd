/*
 * Describes an annotation with start and end formulas. The type property returns typeName, which
 * the constructor sets to "max", and drops anything assigned to it. Both start and end pass
 * through FormulaValidator before being stored. The constructor sets them to null directly, so
 * that null is never validated there. When JSON is given, OptionHelper.LoadOptions fills the
 * instance after these defaults.
 */
#pragma warning disable
using System;
using System.Text.Json;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SpanOption : global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.Annotation2, global::LineOverlayOption, global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IAnnotation2, global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ConditionOption, global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IChartOption
    {
        string _start;
        string _end;

        /// <summary>
        /// Because the setter is empty, a type from JSON or from a caller leaves typeName
        /// unchanged.
        /// </summary>
        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.StringConverter), new object[] {
            true})]
public override string type { get => typeName; set { } }

        /// <summary>
        /// The FormulaValidator argument false in the attribute is the one the setter uses, so
        /// change both together.
        /// </summary>
        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.StringConverter), new object[] {
            true})]
[global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValidatorAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.FormulaValidator), new object[] {
            false})]
public string start
        {
            get => _start;

            set
            {
                // The validated result, not the raw string, is what gets compared and stored, so
                // the validator can replace the input. String != then compares contents.
                value = new global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.FormulaValidator(false).validate(value, "start", this);
                if (_start != value)
                {
                    _start = value;
                }
            }
        }

        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.StringConverter), new object[] {
            true})]
[global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValidatorAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.FormulaValidator), new object[] {
            false})]
public string end
        {
            get => _end;

            set
            {
                // Same validation as start, except the name "end" is passed to the validator.
                value = new global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.FormulaValidator(false).validate(value, "end", this);
                if (_end != value)
                {
                    _end = value;
                }
            }
        }

        public SpanOption(global::System.Text.Json.JsonElement? json = null, bool? needValidation = default(bool?)) : base(default(System.Text.Json.JsonElement?), needValidation)
        {
            // typeName is set before LoadOptions, so the type getter returns it from the start.
            typeName = "max";
            this._start = null;
            this._end = null;
            if (json != null)
            {
                OptionHelper.LoadOptions<SpanOption>(this, json, needValidation);
            }
        }
    }
}
