/*
 * Converts values of the classic chart model into the chart definition's through fixed lookup
 * tables and one switch. Several classic values often share one target, so detail is lost, such as
 * the corner of a data label or the end of a side a legend sits at.
 */
using System.Collections.Generic;
using Classic = GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// How the values of the classic chart model map to those of the chart definition.
	/// </summary>
	internal static class ChartMappings
	{
		/// <summary>
		/// Near and Far become Left and Right.
		/// </summary>
		public static readonly Dictionary<Classic.ChartTitlePosition, HAlign> TitlePositionToPadding = new Dictionary<Classic.ChartTitlePosition, HAlign>
		{
			{ Classic.ChartTitlePosition.Center, HAlign.Center },
			{ Classic.ChartTitlePosition.Near, HAlign.Left },
			{ Classic.ChartTitlePosition.Far, HAlign.Right },
		};

		/// <summary>
		/// The top group maps to Outside and the bottom group to Inside, so the left, right or
		/// corner part of a position is dropped.
		/// </summary>
		public static readonly Dictionary<Classic.DataLabelPosition, TextPosition> ClassicLabelPositionToDvLabelPosition = new Dictionary<Classic.DataLabelPosition, TextPosition>
		{
			{ Classic.DataLabelPosition.Auto, TextPosition.Auto },
			{ Classic.DataLabelPosition.Center, TextPosition.Center },
			{ Classic.DataLabelPosition.Top, TextPosition.Outside },
			{ Classic.DataLabelPosition.TopLeft, TextPosition.Outside },
			{ Classic.DataLabelPosition.TopRight, TextPosition.Outside },
			{ Classic.DataLabelPosition.Left, TextPosition.Outside },
			{ Classic.DataLabelPosition.Right, TextPosition.Outside },
			{ Classic.DataLabelPosition.Bottom, TextPosition.Inside },
			{ Classic.DataLabelPosition.BottomLeft, TextPosition.Inside },
			{ Classic.DataLabelPosition.BottomRight, TextPosition.Inside },
		};

		/// <summary>
		/// None and Auto both map to Auto; Square becomes Box, Circle becomes Dot and Cross becomes
		/// Plus.
		/// </summary>
		public static readonly Dictionary<Classic.MarkerType, MarkerShape> MarkerTypeToDVSymbolType = new Dictionary<Classic.MarkerType, MarkerShape>
		{
			{ Classic.MarkerType.None, MarkerShape.Auto },
			{ Classic.MarkerType.Auto, MarkerShape.Auto },
			{ Classic.MarkerType.Square, MarkerShape.Box },
			{ Classic.MarkerType.Circle, MarkerShape.Dot },
			{ Classic.MarkerType.Diamond, MarkerShape.Diamond },
			{ Classic.MarkerType.Triangle, MarkerShape.Triangle },
			{ Classic.MarkerType.Cross, MarkerShape.Plus },
		};

		/// <summary>
		/// Angles in degrees; Auto is read as horizontal, 0.
		/// </summary>
		public static readonly Dictionary<Classic.TextOrientation, int> LabelTextOrientationToAngle = new Dictionary<Classic.TextOrientation, int>
		{
			{ Classic.TextOrientation.Auto, 0 },
			{ Classic.TextOrientation.Horizontal, 0 },
			{ Classic.TextOrientation.Rotated90, 90 },
			{ Classic.TextOrientation.Rotated270, 270 },
		};

		/// <summary>
		/// Table is handled like Column, both vertical.
		/// </summary>
		public static readonly Dictionary<Classic.LegendLayout, Orientation> ClassicLegendLayoutToDvOrientation = new Dictionary<Classic.LegendLayout, Orientation>
		{
			{ Classic.LegendLayout.Column, Orientation.Vertical },
			{ Classic.LegendLayout.Row, Orientation.Horizontal },
			{ Classic.LegendLayout.Table, Orientation.Vertical },
		};

		/// <summary>
		/// Only the side is kept: RightTop, RightCenter and RightBottom all map to Right.
		/// </summary>
		public static readonly Dictionary<Classic.LegendPosition, Position> LegendPositionToDvPosition = new Dictionary<Classic.LegendPosition, Position>
		{
			{ Classic.LegendPosition.RightTop, Position.Right },
			{ Classic.LegendPosition.RightCenter, Position.Right },
			{ Classic.LegendPosition.RightBottom, Position.Right },
			{ Classic.LegendPosition.TopLeft, Position.Top },
			{ Classic.LegendPosition.TopCenter, Position.Top },
			{ Classic.LegendPosition.TopRight, Position.Top },
			{ Classic.LegendPosition.LeftTop, Position.Left },
			{ Classic.LegendPosition.LeftCenter, Position.Left },
			{ Classic.LegendPosition.LeftBottom, Position.Left },
			{ Classic.LegendPosition.BottomLeft, Position.Bottom },
			{ Classic.LegendPosition.BottomCenter, Position.Bottom },
			{ Classic.LegendPosition.BottomRight, Position.Bottom },
		};

		/// <summary>
		/// The plot type of a classic chart type and subtype: stock charts by their subtype, radar charts as lines (or
		/// areas when stacked), polar charts as columns, the others by their name.
		/// </summary>
		public static PlotType ChartTypeAndSubtypeToDVPlotType(Classic.ChartType type, Classic.ChartSubtype subtype)
		{
			switch (type)
			{
				case Classic.ChartType.Bar: return PlotType.Bar;
				case Classic.ChartType.Line: return PlotType.Line;
				case Classic.ChartType.Area: return PlotType.Area;
				case Classic.ChartType.Pie:
				// Doughnut has no plot type of its own and maps to Pie.
				case Classic.ChartType.Doughnut: return PlotType.Pie;
				case Classic.ChartType.Scatter: return PlotType.Scatter;
				case Classic.ChartType.Bubble: return PlotType.Bubble;
				case Classic.ChartType.Pyramid: return PlotType.Pyramid;
				case Classic.ChartType.FunnelColumn: return PlotType.Funnel;
				case Classic.ChartType.Polar: return PlotType.PolarColumn;
				case Classic.ChartType.Radar:
					// Stacked and Stacked100 radar charts become RadarArea; every other subtype
					// becomes RadarLine.
					return subtype == Classic.ChartSubtype.Stacked || subtype == Classic.ChartSubtype.Stacked100 ? PlotType.RadarArea : PlotType.RadarLine;
				case Classic.ChartType.Stock:
					// Candlestick and OpenHighLowClose keep their own types; every other stock
					// subtype becomes HighLowClose.
					return subtype == Classic.ChartSubtype.Candlestick ? PlotType.Candlestick
						: subtype == Classic.ChartSubtype.OpenHighLowClose ? PlotType.HighLowOpenClose
						: PlotType.HighLowClose;
				// Any chart type not listed above becomes Column.
				default: return PlotType.Column;
			}
		}
	}
}
