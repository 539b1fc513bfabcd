namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal partial class TreeMapPointView
	{
		/// <summary>A node shows only when its rectangle has room: a width and a height above zero.</summary>
		private bool CanBeVisible()
		{
			var rectangle = _getRectangle();
			return rectangle != null && rectangle.width > 0 && rectangle.height > 0;
		}
	}
}
