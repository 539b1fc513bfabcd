using GrapeCity.DataVisualization.Chart.Components;
using GrapeCity.DataVisualization.Chart.Components.Variants.Data;
using GrapeCity.DataVisualization.Chart.Drawing;
using GrapeCity.DataVisualization.Chart.Options;
using GrapeCity.DataVisualization.Chart.Style;
using GrapeCity.DataVisualization.Common;
using GrapeCity.DataVisualization.Common.Plugin;
using GrapeCity.DataVisualization.Interactivity;

using infrastructure = GrapeCity.DataVisualization.Chart.Components.Services;
using common = GrapeCity.DataVisualization.Common;
using data = GrapeCity.DataVisualization.Data;
using utilities = GrapeCity.DataVisualization.Utilities;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
/// <summary>
/// Legend item tied to a rule and a string key. The key serves as both its data point key and its
/// fallback sort value.
/// </summary>
internal class RuleLegendItem:SortableLegendItem {
public string key { get;set; }
public ILegendRule rule { get;set; }
public RuleLegendItem(ILegend a,string b,ILegendRule c,string d,IFormatter e):base(a,b,e) {
key=d;
rule=c;
}
/// <summary>
/// LegendItemRefresher files matching points under this value, so items with the same key collect
/// their points in one list.
/// </summary>
public override AggregateValue _dataPointKey() { return _generateKey(key); }
/// <summary>
/// Converts the string with AggregateValue's explicit conversion.
/// </summary>
public static AggregateValue _generateKey(string a) { return (AggregateValue)a; }
/// <summary>
/// Used when no other sort value is given, so such items are ordered by key.
/// </summary>
protected override AggregateValue FallbackSortValue() { return (AggregateValue)key; }
}
}
