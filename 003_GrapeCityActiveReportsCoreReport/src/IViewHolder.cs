/*
 * An event-state context carrying one settable overlay view of type T0.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IViewHolder<T0> : IEventState where T0 : IOverlayView2
	{
		T0 Value { set; get; }
	}
}
