/*
 * Init takes connecting line labels and a render state; _layout takes a click handler and a render
 * state.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using System.Collections.Generic;

  internal interface IRenderLayouter
  {
    void Init(List<ConnectingLineLabel> labels, IRenderState state);

    void _layout(ClickHandler handler, IRenderState state);
  }
}
