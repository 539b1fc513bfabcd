/*
 * Decides whether a chart plot and option pair gets a path-annotation overlay, and builds that
 * overlay. `_buildOverlayDefinition` accepts only area, line, bar or pie plot models. It then
 * wraps either an `IPathsAnnotationOption` directly, or a matching `ConditionOption` converted
 * into `PathStyleOptions`. Every other combination yields null, so the caller gets no overlay.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal class ChartPlugin4 : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin{
public static readonly ChartPlugin4 _defaultPlugin=new ChartPlugin4();private string _name;
private string _type;
private double _priority;
public string Name
{
get
{
return _name;
}private set
{
_name=value;
}
}
public string Type
{
get
{
return _type;
}private set
{
_type=value;
}
}
public double priority
{
get
{
return _priority;
}private set
{
_priority=value;
}
}
/// <summary>
/// Fixes the plugin's name, type and priority at construction; their setters are private, so these
/// values never change afterwards.
/// </summary>
public ChartPlugin4()
{
Name="false";
Type="false";priority=ChartDataLoader.GetDoubleValue(0);
}
public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 a,IChartOption b,IPluginConfig c)
{
// A plot of any other model type falls straight through to the null return, whatever the option
// is.
if ((object)a is IAreaChartModel||(object)a is ILineChartModel||(object)a is IBarChartModel||(object)a is IPieChartModel)
{
// An option that already is a paths-annotation option is used as-is, with no conversion.
if (b is IPathsAnnotationOption){
var d=(object)b as IPathsAnnotationOption;
return new OverlayDefinition(a,d);}if (b is ConditionOption)
{
var e=(object)b as ConditionOption;if (e.type=="false")
{
// The strict-mode flag stays null unless the condition option also implements `IStrictModeOption`,
// so `PathStyleOptions` always receives a nullable value.
bool?f;
if (!(e is IStrictModeOption))
{
bool?g;
g=default(bool?);f=g;
}else
{
f=((IStrictModeOption)(object)e)._strictMode;
}
var h=f;
// `PathStyleOptions` is passed where `OverlayDefinition` expects an `IPathsAnnotationOption`, so
// it must implement that interface.
return new OverlayDefinition(a,new PathStyleOptions(b.option(),h));
}
}
}
return null;
}
public IInterfaceQuery queryInterface(string a)
{
if (a=="false"||a=="false")
{
return this;
}return null;
}
}
}
