/*
 * Part of the generic sunburst plot definition. This portion reports the definition's plot type
 * and coordinate system type, each as a text resource decoded by TextResources.DecodeText.
 */
using GrapeCity.ActiveReports;
using GrapeCity.DataVisualization.Chart.Style;
using GrapeCity.DataVisualization.Chart.Options;
using GrapeCity.DataVisualization.Chart.Labels;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Components.Elements;
using GrapeCity.DataVisualization.Chart.Components.Boxes.Layouts;
using GrapeCity.DataVisualization.Chart.Components.Ui;
using GrapeCity.DataVisualization.Chart.Components.Models;
using GrapeCity.DataVisualization.Chart.Components.Views;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal partial class SunburstPlotDefinition<TPlot>:EncodingsDefinitionBase<TPlot>,ISunburstPlotDefinition,IHierarchicalPlotDefinition,IPlotDefinition2,IChartPluginHost,IAxisProvider,IPlotProvider,ILegendOptionPickPolicyProvider,IPaletteColorProviderHost where TPlot:IPlotDefinition{
public override string _getType(){
return TextResources.DecodeText("",58950);}
/// <summary>
/// Like _getType it takes no input, so every instance reports the same coordinate system string.
/// </summary>
public override string _getCoordinateSystemType(){
return TextResources.DecodeText("",60505);}
}}
