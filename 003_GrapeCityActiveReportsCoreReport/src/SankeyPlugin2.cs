/*
 * Plugin, registered under the name "radial" and type "sankey" with priority 0, that builds Sankey
 * plot definitions.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal class SankeyPlugin2:IPlotDefinitionFactory,IInterfaceQuery,IPlugin{public SankeyPlugin2(){Name="radial";Type="sankey";priority=0;}
/// <summary>
/// Only a "sankey" plot in Normal axis mode gets a definition; any other option gives null.
/// </summary>
public IPlotDefinition2 _buildPlotDefinition(IPlotAreaDefinition defn,PlotOption2 opt,ICoordinateSystemHolder builder){if(opt.type=="sankey"&&opt.config.axisMode==GrapeCity.DataVisualization.Options.AxisMode.Normal)return new SankeyPlotDefinition2<IPlotAreaDefinition>(defn,defn._findDataSchema(opt.data),opt);return null;}
public string Name{get;private set;}
public string Type{get;private set;}
public double priority{get;private set;}
/// <summary>
/// Answers only the two Sankey plugin interface names and returns itself for them.
/// </summary>
public IInterfaceQuery queryInterface(string interfaceName){if(interfaceName!="ISankeyRadialPlotPlugin"&&interfaceName!="ISankeyPlotPlugin")return null;return this;}
public static readonly SankeyPlugin2 _defaultPlugin=new SankeyPlugin2();
}}
