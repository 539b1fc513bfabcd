/*
 * Builds the ChartLabelElement that links a label to its data point. The element carries the
 * label's connecting line style, its absolute and relative rotation, and an optional offset.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class JunctionLayouterBuilder : IJunctionLayouterBuilder
	{
		private readonly IChartPointView _point;

		private readonly IPieDataLabel _annotation;

		public JunctionLayouterBuilder(IChartPointView _point, IPieDataLabel _annotation)
		{
			this._point = _point;
			this._annotation = _annotation;
		}

		public ChartLabelElement _build()
		{
			IPieDataLabel annotation = this._annotation;
			ChartLabelElement result = new ChartLabelElement(this._point, this._annotation.connectingLineStyle);
			result.rotate = annotation.angle;
			result.relativeRotate = annotation.relativeAngle;
			IPoint2D offset = ChartGeometryHelpers._parseCoordinateValue(this._annotation.offset);
			// When _parseCoordinateValue returns null, xOffset and yOffset are left unset on the
			// element.
			if (offset != null)
			{
				result.xOffset = offset.X;
				result.yOffset = offset.Y;
			}
			return result;
		}
	}
}
