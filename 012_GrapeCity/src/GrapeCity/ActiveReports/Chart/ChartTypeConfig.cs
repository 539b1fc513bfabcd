using System;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Chart.Graphics;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// What a series of a chart type needs: how many values each point holds (X included for XY
	/// types), whether its X values are numbers, and the custom properties the type reads.
	/// </summary>
	public sealed class ChartTypeConfig
	{
		private ChartTypeConfig(int requiredSeriesCount, bool isXY, KeyValuePair[] propertiesTypes)
		{
			RequiredSeriesCount = requiredSeriesCount;
			IsXY = isXY;
			PropertiesTypes = propertiesTypes;
		}

		public int RequiredSeriesCount { get; }

		public bool IsXY { get; }

		/// <summary>Each custom property's name with its value type.</summary>
		public KeyValuePair[] PropertiesTypes { get; }

		public static ChartTypeConfig For(ChartType type)
		{
			string name = type.ToString();
			bool isXY = name.EndsWith("XY", StringComparison.Ordinal) || name.Contains("XY3D");
			var properties = new List<KeyValuePair>();
			int count = isXY ? 2 : 1;
			switch (type)
			{
				case ChartType.BubbleXY:
					count = 3;
					break;
				case ChartType.Bubble:
				case ChartType.Gantt:
				case ChartType.Gantt3D:
				case ChartType.FlatGantt:
				case ChartType.PointAndFigure:
					count = 2;
					break;
				case ChartType.HiLo:
					count = 2;
					properties.Add(new KeyValuePair(CustomPropertyType.HiLoLine.ToString(), typeof(Line)));
					break;
				case ChartType.HiLoOpenClose:
				case ChartType.Stock:
					count = 3;
					properties.Add(new KeyValuePair(CustomPropertyType.HiLoLine.ToString(), typeof(Line)));
					properties.Add(new KeyValuePair(CustomPropertyType.HiLoOpenLine.ToString(), typeof(Line)));
					properties.Add(new KeyValuePair(CustomPropertyType.HiLoCloseLine.ToString(), typeof(Line)));
					break;
				case ChartType.Candle:
				case ChartType.CandleStick:
				case ChartType.Candlestick:
					count = type == ChartType.CandleStick ? 2 : 4;
					properties.Add(new KeyValuePair(CustomPropertyType.ShadowLine.ToString(), typeof(Line)));
					properties.Add(new KeyValuePair(CustomPropertyType.BorderLine.ToString(), typeof(Line)));
					break;
				case ChartType.Line:
				case ChartType.Line3D:
				case ChartType.LineXY:
				case ChartType.LineXY3D:
				case ChartType.Plot:
				case ChartType.XYPlot:
				case ChartType.PlotXY:
				case ChartType.Bezier:
				case ChartType.BezierXY:
				case ChartType.BezierPlot:
				case ChartType.XYBezierPlot:
				case ChartType.BezierPlotXY:
					properties.Add(new KeyValuePair(CustomPropertyType.LineBorder.ToString(), typeof(Line)));
					break;
			}
			return new ChartTypeConfig(count, isXY, properties.ToArray());
		}
	}
}
