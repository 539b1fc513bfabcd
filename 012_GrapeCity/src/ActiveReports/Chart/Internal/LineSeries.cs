/*
 * Draws straight-line series and, as IRangeCalculator, reports the value range that a smoothed
 * curve through the data covers.
 */
using System;
using System.Collections;
using System.Drawing;
using GrapeCity.ActiveReports.Chart.Core.Objects;
using GrapeCity.ActiveReports.Chart.Graphics;
using GraphicsPath = GrapeCity.ActiveReports.Chart.Drawing.Drawing2D.GraphicsPath;
namespace ActiveReports.Chart.Internal
{
	/// <summary>
	///   Рисует линии.
	/// </summary>
	internal sealed class LineSeries : LineSeriesBase, IRangeCalculator
	{
		/// <summary>
		///   Создает экземпляр объекта <see cref="T:ActiveReports.Chart.Internal.LineSeries" />.
		/// </summary>
		/// <param name="chart">Объект <see cref="T:SeriesContext" />.</param>
		public LineSeries(SeriesContext chart)
			: base(chart)
		{
		}

		public override LegendItem[] GetLegendItems(SeriesData a)
		{
			return MakeLegendItems(a, StdLegendMarkers.Line);
		}

		protected override void RenderLineSeries(ChartLayout context, ArrayList curve, SeriesData seriesData)
		{
			LineElement line = seriesData.Style as LineElement;
			// The style must be a LineElement with a Line pen, and at least two points are needed.
			if (line != null && line.Line != null && curve.Count >= 2)
			{
				LineShape shape = new LineShape(line.Line, (PointF[])curve.ToArray(typeof(PointF)));
				shape.LineJoin = line.LineJoin;
				if (shape.Line != null)
				{
					context.Draw(shape);
				}
			}
		}

		public void CalculateRange(ISeriesData dataset, out double minValue, out double maxValue)
		{
			ComputeCurveBounds(dataset, out minValue, out maxValue);
		}

		/// <summary>
		/// The range is taken from the bounds of a tension-0.5 spline through the non-null points,
		/// so it can be wider than the raw min and max when the spline overshoots.
		/// </summary>
		internal static void ComputeCurveBounds(ISeriesData data, out double minValue, out double maxValue)
		{
			using (GraphicsPath path = new GraphicsPath())
			{
				PointF[] points = new PointF[data.LastIndex];
				int count = 0;
				for (int i = 0; i < points.Length; i++)
				{
					if (data.IsPointNull(i))
					{
						continue;
					}
					// X is the original index i, so points after skipped nulls keep their
					// positions even though the array is compacted.
					points[count] = new PointF(i, (float)data[i]);
					count++;
				}
				// With fewer than two points no curve is added to the path.
				if (count > 1)
				{
					Array.Resize(ref points, count);
					path.AddCurve(points, 0.5f);
				}
				RectangleF bounds = path.GetBounds();
				// Top and Bottom are ordered by Min and Max so that minValue is never above
				// maxValue.
				minValue = Math.Min(bounds.Top, bounds.Bottom);
				maxValue = Math.Max(bounds.Top, bounds.Bottom);
			}
		}
	}
}
