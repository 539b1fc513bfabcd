/*
 * Makes a radial Sankey view only when the definition is a Sankey data model and also a radial
 * Sankey definition. Otherwise it returns null, and plot data that is not a flow collection is
 * passed on as null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal class SankeyRadialPlotViewBuilder:IPlotViewBuilder{public IPlotViewBase _buildPlotView(IPlotAreaView roll,IPlotDefinition2 plotDef,IPlotData instP){if(!(plotDef is ISankeyPlotDataModel))return null;if(plotDef is ISankeyRadialPlotDefinition)return new SankeyRadialPlotView<IPlotAreaView>(roll,plotDef as ISankeyRadialPlotDefinition,instP as ISankeyFlowCollection);return null;}
public static readonly SankeyRadialPlotViewBuilder _defaultBuilder=new SankeyRadialPlotViewBuilder();}
}
