/*
 * Gives views a single parameterless dispose method.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IDisposableView
	{
		void dispose();
	}
}
