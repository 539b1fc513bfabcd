/*
 * Registry of legend rule plugins that turns a requested rule type into a rule. Plugins that
 * implement ILegendRuleItem become items and the rest are dropped. _rule asks the resolved items
 * in order for a rule and returns the first one built.
 */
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
internal class LegendItemRuleBuilder: PluginRegistryBase<ILegendRuleItem> {
static LegendItemRuleBuilder _defaultBuilders;
public const string _pluginType="LegendItemRule";
/// <summary>
/// Synchronized locks the method on the type, so threads calling it together get one shared
/// instance. That instance is created with an empty plugin list on the first call.
/// </summary>
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
public static LegendItemRuleBuilder _defaultBuildInCustomLegendItemRuleBuilders(){
if(_defaultBuilders==default)_defaultBuilders=new LegendItemRuleBuilder(new System.Collections.Generic.List<ILegendRuleItem>(),"");
return _defaultBuilders;
}
public LegendItemRuleBuilder(System.Collections.Generic.List<ILegendRuleItem> a,string b) :base(a,b) { }
/// <summary>
/// Returning null drops plugins that are not legend rule items.
/// </summary>
protected override ILegendRuleItem CreateItem(IPlugin b) {
if(b is ILegendRuleItem)return (ILegendRuleItem)b;
return null;
}
/// <summary>
/// Returns the first non-null rule from the items resolved from the plugin configs and the optional
/// collection, or null when no item builds one. Resolve order therefore decides between plugins
/// that accept the same rule type.
/// </summary>
public ILegendRule _rule(IPlotDefinition2 a,string b,System.Collections.Generic.List<IPluginConfig> c,PluginCollection d=null) {
foreach(var e in Resolve(c,d)) {
var f=e.item.buildRule(a,b);
if(f!=null)return f;
}
return null;
}
}
}
