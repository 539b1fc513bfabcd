/*
 * Builds a sunburst plot definition from a plot option. It returns null when the option's type,
 * its axis mode or the field count of the resulting detail definition does not qualify, so a
 * caller can try another factory. The definition's data schema is looked up on the plot area by
 * the option's data.
 */
using GrapeCity.ActiveReports;
using GrapeCity.DataVisualization.Chart.Data;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Components.Models;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal class SunburstDefinitionPlugin:IPlotDefinitionFactory,IInterfaceQuery,IPlugin{public SunburstDefinitionPlugin(){Name=TextResources.DecodeText("",63266);Type=TextResources.DecodeText("",62433);priority=ChartDataLoader.GetDoubleValue(1);}
public IPlotDefinition2 _buildPlotDefinition(IPlotAreaDefinition plotArea,PlotOption2 option,ICoordinateSystemHolder coordinateSystem){if(option.type!=TextResources.DecodeText("",57592)){return null;}
if((int)option.config.axisMode!=ChartDataLoader.GetIntValue(3)){return null;}
var definition=new SunburstPlotDefinition<IPlotAreaDefinition>(plotArea,plotArea._findDataSchema(option.data),option,null);
// The detail definition must exist and hold more than GetIntValue(1) data field definitions, the
// same test SunburstPlotViewBuilder applies before building a view.
if(definition._detailDefinition()==null){return null;}
if(definition._detailDefinition()._dataFieldDefinitions==null||definition._detailDefinition()._dataFieldDefinitions.Count<=ChartDataLoader.GetIntValue(1)){return null;}
return definition;}
public string Name{get;private set;}public string Type{get;private set;}public double priority{get;private set;}
public IInterfaceQuery queryInterface(string name){if(name==TextResources.DecodeText("",60929)||name==TextResources.DecodeText("",59634)){return this;}
return null;}
public static readonly SunburstDefinitionPlugin _defaultPlugin=new SunburstDefinitionPlugin();}}
