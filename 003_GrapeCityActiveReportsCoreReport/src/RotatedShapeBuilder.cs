/*
 * Builds an unrotated RotatedShape from an axis-aligned rectangle by taking its midpoint as the
 * center.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class RotatedShapeBuilder
	{
		public static readonly RotatedShapeBuilder _defaultShapeBuilder = new RotatedShapeBuilder();
		public RotatedShape _BuildRectangleShapeFromRect(IRectangle rect)
		{
			var x = rect.Left + rect.width * 0.5;
			var y = rect.Top + rect.height * 0.5;
			return new RotatedShape(x, y, rect.width, rect.height, 0);
		}
	}
}
