/*
 * Turns a sunburst plot definition and hierarchical plot data into a SunburstPlotView. It returns
 * null for any other definition or data, for an axis mode other than the GetIntValue(3) one, or
 * for a detail encoding with too few data fields. These checks mirror those in
 * SunburstDefinitionPlugin.
 */
using GrapeCity.ActiveReports;
using GrapeCity.DataVisualization.Chart.Options;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Components.Models;
using GrapeCity.DataVisualization.Chart.Components.Elements;
using GrapeCity.DataVisualization.Chart.Components.Ui;
using GrapeCity.DataVisualization.Chart.Components.Views;
using GrapeCity.DataVisualization.Chart.Legends;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal class SunburstPlotViewBuilder:IPlotViewBuilder{public IPlotViewBase _buildPlotView(IPlotAreaView plotArea,IPlotDefinition2 definition,IPlotData data){IMultiFieldDetailEncoding detail=null;if(!(definition is ISunburstPlotDefinition)){return null;}
if(!(data is IHierarchicalPlot)){return null;}
ISunburstPlotDefinition sunburst=(definition as ISunburstPlotDefinition);
// An axis mode equal to GetIntValue(1) is turned away before the general axis mode check.
if((int)sunburst._plotConfigOption.axisMode==ChartDataLoader.GetIntValue(1)){return null;}
if((int)sunburst._plotConfigOption.axisMode!=ChartDataLoader.GetIntValue(3)){return null;}
detail=sunburst._detailDefinition();
if(detail==null){return null;}
if(detail._dataFieldDefinitions==null||detail._dataFieldDefinitions.Count<=ChartDataLoader.GetIntValue(1)){return null;}
return new SunburstPlotView<IPlotAreaView>(plotArea,sunburst,data as IHierarchicalPlot);}
}}
