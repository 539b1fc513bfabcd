/*
 * Plot data that holds the Sankey flow data models as a list.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using System.Collections.Generic;

  internal interface ISankeyFlowCollection : IPlotData, IDataItemsHost, IInterfaceQuery
  {
    List<ISankeyFlowDataModel> _flows { get; }
  }
}
