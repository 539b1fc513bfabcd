/*
 * Legend rule plugin that matches waterfall points whose type string is WaterfallNegativePoint and
 * whose value is at least the preceding value. One shared instance serves as the plugin, its rule
 * builder and the rule itself. buildRule returns it for the DataPointsPolicy rule type, and
 * conformity then decides for each point view.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart.Components;
using GrapeCity.DataVisualization.Chart.Components.Variants.Data;
using GrapeCity.DataVisualization.Chart.Drawing;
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
internal class IncreaseRule:ILegendRule,ILegendRuleItem,IInterfaceQuery,IPlugin {
public static readonly IncreaseRule _defaultPlugin=new IncreaseRule();
public string ruleType => "DataPointsPolicy";
/// <summary>
/// A missing value counts as 0, and with no previous value the point is compared with 0. Equal
/// values match: value 5 with previous 5 gives true, value 4 with previous 5 gives false, and no
/// value with no previous gives 0 &gt;= 0, which is true.
/// </summary>
public bool conformity(IChartPointView a) {
if(a is ICartesianPointView) {
if((a as ICartesianPointView)._getWaterfallPointType()=="WaterfallNegativePoint") {
IPreviousValue b=(a as ICartesianPointView)._getDisplayValue();
if(b!=null) {
double e=b.value.HasValue?b.value.Value:0D;
if(b.previous.HasValue)return e>=b.previous.GetValueOrDefault()&&b.previous.HasValue;
else return e>=0D;
}
}
}
return false;
}
/// <summary>
/// Shares the DataPointsPolicy rule type and interface names with DecreaseRule, so a registry that
/// takes the first built rule picks between them by its resolve order.
/// </summary>
public ILegendRule buildRule(IPlotDefinition2 a,string b) {
if(b==ruleType)return this;
return null;
}
public string Name=>"DefaultWaterfallNegativePointRuleBuilder";
public string Type=>"DefaultWaterfallNegativePointRuleBuilder";
public double priority=>0;
/// <summary>
/// Answers the three plugin interface names with this instance and any other name with null.
/// </summary>
public IInterfaceQuery queryInterface(string a) {
if(a=="GrapeCity.DataVisualization.Chart.Plugins.v1.IDataPointsPolicureRuleBuilder"||a=="GrapeCity.DataVisualization.Chart.Plugins.v1.IDataPointsPolicyRuleBuilder"||a=="HIDataPointPolicyPlugin-2019-05-15")return this;
return null;
}
}
}
