/*
 * Draws each point as a marker at (X, Y) whose size comes from a third value set. LayoutSeries
 * counts the series and their widest index window to reserve anchor slots. Then, for each series,
 * it sets maxMarkerSize, sizeOffset and sizeScale before calling DrawMarker, which reads them
 * through ScaleMarkerSize. The virtual methods GetValueSets and GetIndexRange let subclasses
 * change where values and the index window come from.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using GrapeCity.ActiveReports.Chart.Core.Draw;
using GrapeCity.ActiveReports.Chart.Core.Objects;
using GrapeCity.ActiveReports.Chart.Graphics;
namespace ActiveReports.Chart.Internal
{
	/// <summary>
	///   Рисует маркеры, размер которых зависит от значения.
	/// </summary>
	internal class BarSeries : SeriesBase
	{
		/// <summary>
		/// Largest marker size in pixels, recomputed for each series in LayoutSeries.
		/// </summary>
		private float maxMarkerSize;

		private double sizeOffset;

		private double sizeScale = 1.0;

		/// <summary>
		///   Создает экземпляр объекта <see cref="T:ActiveReports.Chart.Internal.BarSeries" />.
		/// </summary>
		/// <param name="chart">Объект <see cref="T:SeriesContext" />.</param>
		public BarSeries(SeriesContext chart)
			: base(chart)
		{
		}

		public override void LayoutSeries(ChartLayout context, ref PlotState grid)
		{
			IEnumerable series = GetSeries();
			int count = 0;
			int maxPoints = 0;
			foreach (SeriesData item in series)
			{
				// maxPoints is the widest index window over all series; it sizes the anchor table
				// reserved below.
				GetIndexRange(item, out var first, out var last);
				maxPoints = Math.Max(maxPoints, last - first + 1);
				count++;
			}
			SeriesLayout layout = new SeriesLayout(Group, grid.Plot, grid.Depth, false);
			layout.Reserve(count, maxPoints);
			int index = 0;
			foreach (SeriesData item2 in series)
			{
				MarkerElement marker = item2.Style as MarkerElement;
				if (marker == null)
				{
					marker = new MarkerElement((SeriesElement)null, MarkerStyles.MarkerType.Circle);
				}
				// The largest marker is fraction MaxSize of the smaller Length of the two axes.
				maxMarkerSize = Math.Min(Group.XAxis.Length, Group.YAxis.Length) * (float)marker.MaxSize;
				double maxValue = marker.MaxValue;
				double minValue = marker.MinValue;
				// A NaN MaxValue or MinValue on the marker means the bound is taken from the min
				// and max of the Value set.
				if (double.IsNaN(maxValue) || double.IsNaN(minValue))
				{
					double min;
					double max;
					item2.ValueSets[GetSeriesIndex(SeriesIndexes.Value)].GetMinMax(out min, out max);
					if (double.IsNaN(maxValue))
					{
						maxValue = max;
					}
					if (double.IsNaN(minValue))
					{
						minValue = min;
					}
				}
				sizeOffset = minValue;
				// Example: axis lengths 400 and 300 with MaxSize 0.1 give maxMarkerSize 30, and
				// maxValue 58 then gives sizeScale 0.5. A zero maxValue, or a limit of 1 pixel or
				// less, sets the scale to 0.
				if (maxValue != 0.0 && maxMarkerSize > 1f)
				{
					sizeScale = Math.Abs(((double)maxMarkerSize - 1.0) / maxValue);
				}
				else
				{
					sizeScale = 0.0;
				}
				// Each series gets its own anchor row, indexed in enumeration order.
				DrawMarker(context, item2, index++, layout);
			}
			layout.EndLayout(GetSeries());
			grid.Layouts.Add(layout);
		}

		protected void DrawMarker(ChartLayout context, SeriesData seriesData, int seriesIndex, SeriesLayout layout)
		{
			GetIndexRange(seriesData, out var first, out var last);
			if (last < first)
			{
				return;
			}
			// Throws InvalidOperationException when fewer than three value sets exist.
			GetValueSets(seriesData, out var xValues, out var yValues, out var sizes);
			// One SeriesMarker is reused for every point, and its fields are reassigned on each
			// pass.
			SeriesMarker marker = new SeriesMarker(MarkerStyles.MarkerType.None, PointF.Empty, 0f);
			for (int i = first; i <= last; i++)
			{
				if (yValues == null)
				{
					continue;
				}
				// A point is skipped if its Y is null or if any of the three sets is empty at that
				// index.
				if (yValues.IsPointNull(i) || xValues.IsPointEmpty(i) || yValues.IsPointEmpty(i) || sizes.IsPointEmpty(i))
				{
					continue;
				}
				using (new ChartHelpers.MouseHandlerSession(seriesData.MouseHandler, context, i))
				{
					SeriesElement element = seriesData.PointStyles[i].Style as SeriesElement;
					MarkerElement style = element as MarkerElement;
					if (style == null)
					{
						style = new MarkerElement(element, MarkerStyles.MarkerType.Circle);
					}
					PointF point = new PointF(Group.XAxis.ToPixels(xValues[i]), Group.YAxis.ToPixels(yValues[i]));
					marker.MarkerType = style.MarkerType;
					marker.Outline = style.Outline;
					marker.Center = point;
					marker.Size = ScaleMarkerSize(sizes[i]);
					// The fill backdrop is fitted to the square of side Size centred on the point.
					if (style.Fill != null)
					{
						style.Fill.Backdrop.FittedToShape = true;
						RectangleF bounds = new RectangleF(point.X, point.Y, 0f, 0f);
						bounds.Inflate(marker.Size / 2f, marker.Size / 2f);
						style.Fill.Backdrop.FitToRectangle(bounds);
						marker.Fill = style.Fill.Backdrop;
					}
					// The anchor is placed half a marker size from the centre along Y.
					point.Y += marker.Size / 2f;
					// Anchor slots are numbered from the start of the window, not from 0 in the
					// data.
					layout.SetAnchor(seriesIndex, i - first, point);
					context.Draw(marker);
				}
			}
		}

		protected float ScaleMarkerSize(double value)
		{
			// size = value * sizeScale + sizeOffset, clamped to [1, maxMarkerSize]. For example,
			// value 20, scale 0.5 and offset 2 give 12.
			double size = (float)value * sizeScale + sizeOffset;
			size = Math.Min(maxMarkerSize, size);
			size = Math.Max(1.0, size);
			return (float)size;
		}

		public override int GetSeriesIndex(SeriesIndexes a)
		{
			return a switch
			{
				SeriesIndexes.XValue => 0, 
				SeriesIndexes.YValue => 1, 
				SeriesIndexes.Value => 2, 
				SeriesIndexes.Count => 3, 
				_ => -1, 
			};
		}

		protected virtual void GetValueSets(SeriesData a, out SeriesWrapper b, out SeriesWrapper e, out SeriesWrapper f)
		{
			// Sets 0, 1 and 2 supply X, Y and size.
			if (a.ValueSets.Count >= 3)
			{
				b = a.ValueSets[0];
				e = a.ValueSets[1];
				f = a.ValueSets[2];
				return;
			}
			throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, ResourceStrings.GetString(29242), 3));
		}

		protected virtual void GetIndexRange(SeriesData a, out int b, out int e)
		{
			b = 0;
			// An empty Points list gives e = -1, so DrawMarker returns without drawing.
			e = a.Points.Count - 1;
		}

		public override LegendItem[] GetLegendItems(SeriesData a)
		{
			return MakeLegendItems(a, StdLegendMarkers.Bar);
		}
	}
}
