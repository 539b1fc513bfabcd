/*
 * Works out, from a chart type, how many values each point needs, whether the type is XY, and
 * which custom properties it reads with their value types. For reads the XY flag from the enum
 * name and starts from one value, or two for XY types. A switch on the type then sets the count
 * and adds properties. Types the switch does not name keep the default count and get no
 * properties.
 */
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
			// Names that end in XY or contain XY3D count as XY: LineXY and LineXY3D do, while
			// XYBar and XYPlot do not, since XY stands at the start of their names.
			bool isXY = name.EndsWith("XY", StringComparison.Ordinal) || name.Contains("XY3D");
			var properties = new List<KeyValuePair>();
			// The switch below sets the count outright, so BubbleXY takes 3 and Gantt takes 2
			// whatever this default was.
			int count = isXY ? 2 : 1;
			switch (type)
			{
				case ChartType.BubbleXY:
					count = 3;
					break;
				case ChartType.Bubble:
				case ChartType.PointAndFigure:
					count = 2;
					break;
				case ChartType.Gantt:
				case ChartType.Gantt3D:
				case ChartType.FlatGantt:
					count = 2;
					Add(properties, typeof(BarType), CustomPropertyType.BarType);
					break;
				case ChartType.XYBar:
				case ChartType.Bar:
				case ChartType.Bar2D:
				case ChartType.Bar3D:
				case ChartType.ClusteredBar:
				case ChartType.ClientizedBar:
				case ChartType.HorizontalBar:
				case ChartType.HorizontalBar3D:
				case ChartType.StackedBar:
				case ChartType.StackedXYBar:
				case ChartType.StackedXYBar100:
				case ChartType.StackedBar100:
					Add(properties, typeof(BarType), CustomPropertyType.BarType);
					break;
				case ChartType.Gauge:
				case ChartType.Doughnut:
				case ChartType.Doughnut3D:
					Add(properties, typeof(float), CustomPropertyType.SaturationFactor, CustomPropertyType.Radius);
					break;
				case ChartType.HiLo:
					count = 2;
					Add(properties, typeof(Line), CustomPropertyType.HiLoLine);
					break;
				case ChartType.HiLoOpenClose:
				case ChartType.Stock:
					count = 3;
					Add(properties, typeof(Line), CustomPropertyType.HiLoLine, CustomPropertyType.HiLoOpenLine, CustomPropertyType.HiLoCloseLine);
					Add(properties, typeof(float), CustomPropertyType.OpenClosePrecent);
					break;
				case ChartType.Candle:
				case ChartType.Candlestick:
					count = 4;
					Add(properties, typeof(Line), CustomPropertyType.ShadowLine, CustomPropertyType.BorderLine);
					Add(properties, typeof(Backdrop), CustomPropertyType.IncreasingCandleBackdrop, CustomPropertyType.DecreasingCandleBackdrop);
					Add(properties, typeof(float), CustomPropertyType.CandleWidth);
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
					Add(properties, typeof(Line), CustomPropertyType.LineBorder);
					break;
			}
			// Types without properties get an empty array, not null.
			return new ChartTypeConfig(count, isXY, properties.ToArray());
		}

		/// <summary>
		/// Adds each name, as its enum text, with the single value type given. Properties therefore
		/// appear in the array in the order the switch adds them, e.g. Candle lists its two Line
		/// properties, then two Backdrop properties, then CandleWidth.
		/// </summary>
		private static void Add(List<KeyValuePair> properties, Type valueType, params CustomPropertyType[] names)
		{
			foreach (CustomPropertyType name in names)
				properties.Add(new KeyValuePair(name.ToString(), valueType));
		}
	}
}
