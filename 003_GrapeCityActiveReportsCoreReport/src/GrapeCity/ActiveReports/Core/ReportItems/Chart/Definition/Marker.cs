using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	/// <summary>
	/// The marker drawn at a data series' points: whether it shows, its shape, size, style and opacities.
	/// </summary>
	public class Marker
	{
		public bool Visible { get; set; }

		public MarkerShape Shape { get; set; }

		public int Size { get; set; }

		public Style Style { get; set; } = new Style();

		public double Opacity { get; set; }

		public double BorderOpacity { get; set; }
	}
}
