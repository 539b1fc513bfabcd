using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using GrapeCity.ActiveReports.Chart;
using GrapeCity.ActiveReports.Chart.Core;
using GrapeCity.ActiveReports.Chart.Core.Objects;
using GrapeCity.ActiveReports.Chart.Graphics;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// Picks the renderer of a chart type and hands it an area group's series in the form it
	/// reads: a style element and the value sets in the order of its roles.
	/// </summary>
	internal static class SeriesRenderers
	{
		/// <summary>The renderer of the type, or null where the area draws the series itself.</summary>
		public static SeriesBase Create(ChartType type, SeriesContext context)
		{
			switch (type)
			{
				case ChartType.Line:
				case ChartType.Line3D:
					return new LineSeries(context);
				case ChartType.LineXY:
				case ChartType.LineXY3D:
					return new LineSegmentSeries(context);
				case ChartType.Bezier:
				case ChartType.Bezier3D:
				case ChartType.BezierXY:
				case ChartType.BezierXY3D:
					return new CurveSeries(context);
				case ChartType.Area:
				case ChartType.Area3D:
					return new AreaSeries(context);
				case ChartType.Bubble:
					return new ColumnSeries(context);
				case ChartType.BubbleXY:
					return new BarSeries(context);
				case ChartType.Candle:
				case ChartType.Candlestick:
				case ChartType.Stock:
				case ChartType.HiLoOpenClose:
					return new CandlestickSeries(context);
				default:
					return null;
			}
		}

		/// <summary>Whether the renderer's Y range is its first Y value alone (the others being sizes).</summary>
		public static bool FirstValueOnly(SeriesBase renderer)
		{
			return renderer is BarSeries;
		}

		/// <summary>
		/// The series as the renderer reads it. X values that are not numbers stand at their
		/// point's place.
		/// </summary>
		public static SeriesData CreateData(SeriesBase renderer, DataSeries series)
		{
			Color color = series.Color;
			SeriesElement style;
			if (renderer is BarSeries)
			{
				MarkerElement marker = new MarkerElement(null, MarkerStyles.MarkerType.Circle);
				marker.Fill = new FillElement(new Backdrop(color));
				style = marker;
			}
			else
				style = new CurveElement(new Line(color, renderer is AreaSeries ? 1 : 3), new Backdrop(color));
			SeriesData data = new SeriesData(series.Text, style, series.Points);
			foreach (DataSeries.Point point in series.Points)
				data.PointStyles.Add(new ChartItem(renderer is CandlestickSeries ? new PointMarker(new Line(color, 1)) : style));

			int xPlace = renderer.GetSeriesIndex(SeriesIndexes.XValue);
			int count = renderer.GetSeriesIndex(SeriesIndexes.Count);
			for (int place = 0; place < count; place++)
			{
				double?[] values = new double?[series.Points.Count];
				int valueIndex = xPlace >= 0 && place > xPlace ? place - 1 : place;
				for (int i = 0; i < values.Length; i++)
				{
					DataSeries.Point point = series.Points[i];
					if (place == xPlace)
						values[i] = XValue(point.XValue, i);
					else if (valueIndex < point.YValues.Length)
						values[i] = point.YValues[valueIndex];
				}
				data.ValueSets.Add(new SeriesWrapper(new DataValues(values)));
			}
			return data;
		}

		private static double XValue(object value, int index)
		{
			double number;
			if (value is IConvertible && !(value is string) && !(value is DateTime))
				return Convert.ToDouble(value, CultureInfo.InvariantCulture);
			if (value is DateTime)
				return ((DateTime)value).ToOADate();
			if (value is string && double.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
				return number;
			return index + 0.5;
		}
	}
}
