namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	/// <summary>
	/// The widths of a plot's bars as parts of the room a category has, their overlap, and the top, bottom and
	/// neck of funnels and pyramids; unset when null.
	/// </summary>
	public class BarSettings
	{
		public double? Width { get; set; }

		public double? Overlap { get; set; }

		public double? TopWidth { get; set; }

		public double? BottomWidth { get; set; }

		public double? NeckHeight { get; set; }
	}
}
