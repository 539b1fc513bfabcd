/*
 * Rebuilds the mapping from custom legend items to the chart points they stand for. On each
 * refresh it clears the map and gets the point views through the built-in data points policy. It
 * files every point under the key of the first rule legend item whose rule accepts it, then lets
 * the legend adopter, if there is one, apply the result to the plot.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Components;
using GrapeCity.DataVisualization.Chart.Components.Variants.Data;
using GrapeCity.DataVisualization.Chart.Drawing;
using GrapeCity.DataVisualization.Chart.Enums;
using GrapeCity.DataVisualization.Chart.Options;
using GrapeCity.DataVisualization.Chart.Style;
using GrapeCity.DataVisualization.Common;
using GrapeCity.DataVisualization.Common.Plugin;
using GrapeCity.DataVisualization.Interactivity;

using System.Collections.Generic;
using infrastructure = GrapeCity.DataVisualization.Chart.Components.Services;
using common = GrapeCity.DataVisualization.Common;
using data = GrapeCity.DataVisualization.Data;
using utilities = GrapeCity.DataVisualization.Utilities;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
internal class LegendItemRefresher:DataPointLegendContainer<ICustomLegendDefinition> {
public LegendItemRefresher(ICustomLegendDefinition a):base(a) { }
protected override ILegendInitializer CreateInitializer() {
return new LegendItemsBuilder(this,definition);
}
public override void _refresh(IPlotView2 a) {
// Cleared first, so points from an earlier refresh never stay under a key.
_dataPointKeysMap._clear();
var b=a._getDefinition()._pluginCollection;
var c=a._getDefinition()._plotAreaOption.plugins;
foreach(var e in LegendPolicyBuilders._defaultBuildInLegendDataPointsPolicyBuilders()._dataPointsPolicy(this,c,b)._getPointViews(a,this)) {
// Items are tried in list order, and the break after a match puts each point under one item only.
// Points that no rule accepts are not stored, and items that are not RuleLegendItem are skipped.
foreach(var f in __items) {
if(!(f is RuleLegendItem)||!((RuleLegendItem)f).rule.conformity(e))continue;
var g=((RuleLegendItem)f)._dataPointKey();
var h=_dataPointKeysMap._get(g);
// The list for a key is created when its first point arrives. Items that share a key share one
// list.
if(h==default) {
h=new System.Collections.Generic.List<IChartPointView>();
_dataPointKeysMap._set(g,h);
}
h.Push(e);
break;
}
}
if(_getLegendAdopter()!=default)_getLegendAdopter()._apply(a,this);
}
}
}
