/*
 * Draws polylines: CreateShape copies the join and the pen from a LineElement into a LineShape,
 * and DrawShape fills in the points for each run and draws it.
 */
using System.Drawing;
using GrapeCity.ActiveReports.Chart.Core.Objects;
namespace ActiveReports.Chart.Internal
{
	/// <summary>
	///   Рисует ломаные линии.
	/// </summary>
	internal sealed class LineSegmentSeries : ShapeSeriesBase
	{
		/// <summary>
		///   Создает экземпляр объекта <see cref="T:ActiveReports.Chart.Internal.LineSegmentSeries" />.
		/// </summary>
		/// <param name="chart">Объект <see cref="T:SeriesContext" />.</param>
		public LineSegmentSeries(SeriesContext chart)
			: base(chart)
		{
		}

		protected override SeriesShape CreateShape(SeriesItem item)
		{
			LineElement line = item as LineElement;
			LineShape shape = new LineShape();
			shape.LineJoin = line.LineJoin;
			if (line != null)
			{
				shape.Line = line.Line;
			}
			return shape;
		}

		protected override void DrawShape(ChartLayout context, SeriesShape shape, PointF[] points, LineJoin join)
		{
			LineShape line = shape as LineShape;
			// A run of one point or none draws nothing.
			if (points.Length <= 1)
			{
				return;
			}
			// A shape without a Line pen is skipped, so a style without a pen draws no segments.
			if (line.Line != null)
			{
				line.Points = points;
				context.Draw(line);
			}
		}
	}
}
