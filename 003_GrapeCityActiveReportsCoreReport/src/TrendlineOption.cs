/*
 * Declares a trendline's settings on top of its condition options: style, label, fields, detail
 * level and keys, density and a positioned text.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface TrendlineOption : ConditionOption
    {
        BackgroundStyle style { get; }
        string label { get; }
        List<string> @field { get; }
        GrapeCity.DataVisualization.Options.DetailLevel detailLevel { get; }
        List<AggregateValue> detailKey { get; }
        double? density { get; }
        IPositioned text { get; }
    }
}
