/*
 * Draws smoothed lines. CreateShape makes a CurveShape from a CurveElement style with no points,
 * and DrawShape assigns each point array to it and draws it.
 */
using System.Drawing;
using GrapeCity.ActiveReports.Chart.Core.Objects;
using GrapeCity.ActiveReports.Chart.Graphics;
namespace ActiveReports.Chart.Internal
{
	/// <summary>
	///   Рисует сглаженные линии.
	/// </summary>
	internal sealed class CurveSeries : ShapeSeriesBase
	{
		/// <summary>
		///   Создает экземпляр объекта <see cref="T:ActiveReports.Chart.Internal.CurveSeries" />.
		/// </summary>
		/// <param name="chart">Объект <see cref="T:SeriesContext" />.</param>
		public CurveSeries(SeriesContext chart)
			: base(chart)
		{
		}

		protected override SeriesShape CreateShape(SeriesItem item)
		{
			CurveElement curve = item as CurveElement;
			SeriesShape result = null;
			if (curve != null)
			{
				// Points stay null here and are supplied later by DrawShape.
				result = new CurveShape(curve.Line, curve.Fill.Backdrop, curve.Depth, curve.Tension, null);
			}
			return result;
		}

		protected override void DrawShape(ChartLayout context, SeriesShape shape, PointF[] points, LineJoin join)
		{
			CurveShape curve = shape as CurveShape;
			// A single point cannot form a curve. The same shape is reused and its Points are
			// overwritten on each call.
			if (points.Length > 1)
			{
				curve.Points = points;
				context.Draw(curve);
			}
		}
	}
}
