/*
 * Legend rule plugin for waterfall plots that matches cartesian points by their waterfall point
 * type alone, without looking at values. As with the increase and decrease rules, one shared
 * instance is the plugin, the builder and the rule.
 */
using System;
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
internal class TotalRule:ILegendRule,ILegendRuleItem,IInterfaceQuery,IPlugin {
public static readonly TotalRule _defaultPlugin=new TotalRule();
public string ruleType => "";
/// <summary>
/// True only when the point's waterfall type equals the fixed type string tested here. Other points
/// and non-cartesian points give false.
/// </summary>
public bool conformity(IChartPointView a) {
if(a is ICartesianPointView) {
if((a as ICartesianPointView)._getWaterfallPointType()=="")return true;
}
return false;
}
/// <summary>
/// Unlike the increase and decrease rules, this also requires the plot definition to be an
/// IWaterfallPlotDefinition, so other plot kinds get null.
/// </summary>
public ILegendRule buildRule(IPlotDefinition2 a,string b) {
if(b==ruleType&&a is IWaterfallPlotDefinition)return this;
return null;
}
public string Name=>"";
public string Type=>"";
public double priority=>0;
public IInterfaceQuery queryInterface(string a) {
if(a==""||a==""||a=="")return this;
return null;
}
}
}
