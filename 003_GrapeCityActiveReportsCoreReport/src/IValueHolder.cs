/*
 * An event-state context carrying one settable double value.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IValueHolder : IEventState
	{
		double Value { set; get; }
	}
}
