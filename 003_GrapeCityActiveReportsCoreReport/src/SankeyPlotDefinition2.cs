/*
 * Holds the gap between nodes and the node width for a Sankey plot, read once from the Sankey
 * config when the definition is built. It reports its coordinate system as "radial".
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
/// <summary>
/// Both sizes are fixed here and only have private setters, so later config changes do not reach
/// them.
/// </summary>
internal class SankeyPlotDefinition2<TDefinition>:SankeyPlotBase<TDefinition>,ISankeyXyPlotDefinition,ISankeyPlotDataModel,IPlotDefinition2,IChartPluginHost,IAxisProvider,IPlotProvider,ILegendOptionPickPolicyProvider,IPaletteColorProviderHost where TDefinition:IPlotDefinition{public SankeyPlotDefinition2(TDefinition definition,ISchema dataSchema,PlotOption2 option):base(definition,dataSchema,option,SankeyPlotViewBuilder._defaultBuilder,NullableComparerBuilder._defaultBuilder){SankeyConfig sankeyOpt=_getSankeyPlotConfigOption();_nodeGap=GetNodeGap(sankeyOpt);_nodeWidth=GetNodeWidth(sankeyOpt);}
private double nodeGap;
private double nodeWidth;
/// <summary>
/// The loader value is used when the config has no node section or that section has no gap set; the
/// width getter below works the same way.
/// </summary>
private double GetNodeGap(SankeyConfig option){return option.node?.nodeGap??ChartDataLoader.GetDoubleValue(36);}
private double GetNodeWidth(SankeyConfig option){return option.node?.width??ChartDataLoader.GetDoubleValue(37);}
public double _nodeGap{get{return nodeGap;}
private set{nodeGap=value;}
}
public double _nodeWidth{get{return nodeWidth;}
private set{nodeWidth=value;}
}
public override string _getCoordinateSystemType(){return "radial";}
}}
