/*
 * Holds a legend view together with a rectangle and a margin.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class LegendBounds
	{
		public IRectangle rect { get; set; }
		public ILegendView view { get; set; }
		public Margin margin { get; set; }
	}
}
