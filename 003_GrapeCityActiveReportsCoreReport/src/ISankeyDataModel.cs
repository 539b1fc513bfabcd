/*
 * Sankey plot model holding lists of node models and flow models.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using System.Collections.Generic;

  internal interface ISankeyDataModel : IPlotModel, IElementView, IChartBinding, IInterfaceQuery
  {
    List<ISankeyNodeModel> nodes { get; }

    List<ISankeyFlowModel> flows { get; }
  }
}
