using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent;
using GrapeCity.ActiveReports.Core.Rendering;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Turns the evaluated data points of a chart's plots into the rows of the chart's data sets: one
    /// list of rows per plot, one row per data point, keyed by the field names the plot's encodings
    /// read (DvOptionBuilder): each value by its caption or value text, the categories and series
    /// groups by ChartUtility's category and detail names, "VALUESNAME" by the series' value names,
    /// and the point labels by ChartUtility's label name.
    /// </summary>
    internal static class ChartSeriesBuilder
    {
        /// <summary>
        /// The rows of each plot. <paramref name="labelIds"/> gets, per plot, the legend entries in the
        /// order their points come: the series group value, or the series' value names when the plot has
        /// no series groups.
        /// </summary>
        public static List<List<Dictionary<string, object>>> BuildDvData(IItemCollection<IPlot> plots, IExpressionEvaluatorService evaluator, out List<List<string>> labelIds)
        {
            var data = new List<List<Dictionary<string, object>>>();
            labelIds = new List<List<string>>();
            foreach (var plot in plots)
            {
                var rows = new List<Dictionary<string, object>>();
                var labels = new List<string>();
                var categoryNames = plot.Definition.CategoryGroupings
                    .Where(g => g.Grouping.GroupExpressions.Count > 0 && g.Grouping.GroupExpressions.All(e => e.IsExpression && !e.IsEmptyString))
                    .Select(g => ChartUtility.GetCategoryFieldName(g.Grouping.GroupExpressions.First().GetDisplayText()))
                    .ToList();
                var seriesGroupNames = plot.Definition.SeriesGroupings.Reverse()
                    .Where(g => g.Grouping.GroupExpressions.Count > 0 && g.Grouping.GroupExpressions.All(e => e.IsExpression && !e.IsEmptyString))
                    .Select(g => string.Join("", g.Grouping.GroupExpressions.Select(e => e.GetDisplayText())))
                    .ToArray();
                var detailName = seriesGroupNames.Length > 0 ? ChartUtility.GetDetailFieldName(string.Join("", seriesGroupNames)) : null;

                foreach (var point in plot.DataPointCollection)
                {
                    if (point == null)
                        continue;
                    var row = new Dictionary<string, object>();
                    var series = point.DataSeriesDefinition;
                    var valueNames = new List<string>();
                    if (series != null)
                    {
                        for (int i = 0; i < series.Values.Count; i++)
                        {
                            var name = series.Values[i].GetCaptionOrValueText(evaluator);
                            valueNames.Add(name);
                            row[name] = point.DataValues != null && i < point.DataValues.Length ? point.DataValues[i] : null;
                        }
                        var labelName = series.Label.Value.GetDisplayText();
                        if (!string.IsNullOrEmpty(labelName))
                            row[ChartUtility.GetPointLabelToolTipName(labelName)] = point.DataLabel?.Value;
                    }
                    var seriesNames = string.Join(",", valueNames.Distinct());
                    row["VALUESNAME"] = seriesNames;

                    // The innermost group comes first in the chain, the outermost category name first in the list.
                    var categoryValues = GroupValues(point.CategoryGroupInfo);
                    for (int i = 0; i < categoryNames.Count && i < categoryValues.Count; i++)
                        row[categoryNames[categoryNames.Count - 1 - i]] = categoryValues[i];

                    string legendEntry = seriesNames;
                    if (detailName != null)
                    {
                        legendEntry = string.Join("", GroupValues(point.SeriesGroupInfo).Select(v => v?.ToString()));
                        row[detailName] = legendEntry;
                    }
                    if (!labels.Contains(legendEntry))
                        labels.Add(legendEntry);
                    rows.Add(row);
                }
                data.Add(rows);
                labelIds.Add(labels);
            }
            return data;
        }

        /// <summary>
        /// The grouping values of a group and of the groups it is in, innermost first.
        /// </summary>
        private static List<object> GroupValues(IGroupInfo group)
        {
            var values = new List<object>();
            for (var current = group; current != null; current = current.Parent)
                values.Add(current.InternalGroupingValue);
            return values;
        }
    }
}
