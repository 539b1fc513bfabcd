/*
 * Extends ConditionOption with a reference line: an untyped value, an optional
 * ReferenceLineAggregate with its arguments, the field list, detail level and detail keys, the
 * axis and optional display, a label, legend text and background style. Every member is settable.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ReferenceLineOption : ConditionOption
    {
        ReferenceLineAggregate? aggregate { get; set; }
        AxisType axis { get; set; }
        IReferenceLineArguments arguments { get; set; }
        List<AggregateValue> detailKey { get; set; }
        DetailLevel detailLevel { get; set; }
        OverlayDisplay? display { get; set; }
        List<string> field { get; set; }
        OverlayLabelOption label { get; set; }
        string legendText { get; set; }
        BackgroundStyle style { get; set; }
        object value { get; set; }
    }
}
