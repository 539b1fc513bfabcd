/*
 * Lays out a reference rectangle, with a text-view flag, and returns a rectangle.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IRectangleLayouter : IInterfaceQuery
	{
		IRectangle layout(IRectangle refRect, bool isTextView);
	}
}
