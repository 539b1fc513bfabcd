/*
 * Lays out a sector shape, with a flag for text views, and returns a sector shape.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IPointLayouter : IInterfaceQuery
	{
		ISectorShape layout(ISectorShape shape, bool isTextView);
	}
}
