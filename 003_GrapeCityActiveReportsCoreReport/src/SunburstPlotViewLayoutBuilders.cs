/*
 * Keeps a registry of sunburst layout builders and asks them in turn for a layout. A lazily
 * created default collection holds a single PolarPlotLayoutBuilder. _sunburstPlotViewLayout walks
 * the entries produced by Resolve, returns the first non-null layout, and throws
 * ChartFormatException when none is produced.
 */
using GrapeCity.ActiveReports;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal class SunburstPlotViewLayoutBuilders:PluginRegistryBase<ISunburstPlotLayoutBuilder>
{public const string _pluginType="SunburstPlotViewLayout";
/// <summary>
/// Synchronized, so concurrent first calls create only one default collection, and later calls
/// return the cached instance.
/// </summary>
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
public static SunburstPlotViewLayoutBuilders _defaultBuildInSunburstPlotViewLayoutBuilderCollection(){if(defaultCollection==null){defaultCollection=new SunburstPlotViewLayoutBuilders(new System.Collections.Generic.List<ISunburstPlotLayoutBuilder>(){new PolarPlotLayoutBuilder()},TextResources.DecodeText("",59755));}
return defaultCollection;}
private static SunburstPlotViewLayoutBuilders defaultCollection;
public SunburstPlotViewLayoutBuilders(List<ISunburstPlotLayoutBuilder> builders,string pluginType):base(builders,pluginType){}
/// <summary>
/// Plugins that are not an ISunburstPlotLayoutBuilder map to null.
/// </summary>
protected override ISunburstPlotLayoutBuilder CreateItem(IPlugin plugin){if(!(plugin is ISunburstPlotLayoutBuilder)){return null;}
return plugin as ISunburstPlotLayoutBuilder;}
public ISunburstPlotLayout _sunburstPlotViewLayout(ISunburstPlotView view,System.Collections.Generic.List<IPluginConfig> configs,PluginCollection plugins=null){foreach(var entry in Resolve(configs,plugins)){var layout=entry.item._buildPlotViewLayout(view,entry.option);
if(layout!=null){return layout;}
}
throw new ChartFormatException((ErrorCode)ChartDataLoader.GetIntValue(1),System.Array.Empty<object>());}
}}
