/*
 * Models one chart plot: its type, groupings, data series, legend series and configuration.
 * Several read-only properties answer capability questions by switching on Type, so callers can
 * tell which legends, labels, borders, backgrounds and markers apply. IsXYType combines the
 * XY-capable types with the shape of the data.
 */
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	public class Plot
	{
		/// <summary>
		/// SupportsPointMarkers matches these by substring of the enum name, so "RadarScatter" and
		/// "RadarLine" also match.
		/// </summary>
		private static string[] MarkersPlots = { "Scatter", "Line", "Bubble" };
		public PlotType Type { get; set; }

		public string Name { get; set; } = "";

		public SeriesGroupingCollection SeriesGroupings { get; } = new SeriesGroupingCollection();

		public CategoryGroupingCollection CategoryGroupings { get; } = new CategoryGroupingCollection();

		public DataSeriesCollection DataSeries { get; } = new DataSeriesCollection();

		public ColorLegendSeries ColorSeries { get; set; } = new ColorLegendSeries();

		public SizeLegendSeries SizeSeries { get; set; } = new SizeLegendSeries();

		public ShapeLegendSeries ShapeSeries { get; set; } = new ShapeLegendSeries();

		public PlotConfig Config { get; set; } = new PlotConfig();

		public string DataCollectionName { get; set; } = "Plot_Collection";

		public string DataElementName { get; set; } = "Plot";

		public DataElementOutput DataElementOutput { get; set; }

		/// <summary>
		/// True only for an XY-capable type with no category groupings where every data series has
		/// exactly two values. With no data series, All returns true. Example: a Scatter plot with
		/// two series of two values each gives true; adding one category grouping makes it false.
		/// </summary>
		internal bool IsXYType()
		{
			if (IsXYSupported)
			{
				if (CategoryGroupings.Count == 0)
				{
					return DataSeries.All(series => series.Values.Count == 2);
				}

				return false;
			}

			return false;
		}

		internal bool IsXYSupported
		{
			get { return Type == PlotType.Scatter || Type == PlotType.RadarScatter || Type == PlotType.Bubble || Type == PlotType.RadarBubble || Type == PlotType.Line || Type == PlotType.RadarLine; }
		}

		/// <summary>
		/// Builds a new list on each read. Types not listed in the switch, such as Candlestick or
		/// HighLowClose, yield an empty list.
		/// </summary>
		public List<LegendType> SupportedLegends
		{
			get
			{
				var retval = new List<LegendType>();
				switch (Type)
				{
					case PlotType.Column:
					case PlotType.Bar:
					case PlotType.Pie:
					case PlotType.Area:
					case PlotType.Pyramid:
					case PlotType.Funnel:
					case PlotType.Gantt:
					case PlotType.PolarColumn:
					case PlotType.PolarBar:
					case PlotType.RadarArea:
					case PlotType.RangeArea:
					case PlotType.RangeBar:
					case PlotType.RangeColumn:
					case PlotType.Gauge:
						retval.Add(LegendType.Color);
						break;
					case PlotType.Line:
					case PlotType.RadarLine:
						retval.AddRange(new[] { LegendType.Color, LegendType.Shape, LegendType.Size });
						break;
					case PlotType.Scatter:
					case PlotType.RadarScatter:
						retval.AddRange(new[] { LegendType.Color, LegendType.Shape });
						break;
					case PlotType.Bubble:
					case PlotType.RadarBubble:
						retval.AddRange(new[] { LegendType.Color, LegendType.Size });
						break;
				}
				return retval;
			}
		}

		/// <summary>
		/// Types not in either list fall through to true.
		/// </summary>
		internal bool SupportsPointLabels
		{
			get
			{
				switch (Type)
				{
					case PlotType.Column:
					case PlotType.Bar:
					case PlotType.Line:
					case PlotType.Pie:
					case PlotType.Area:
					case PlotType.Pyramid:
					case PlotType.Funnel:
					case PlotType.Scatter:
					case PlotType.Bubble:
					case PlotType.Gantt:
					case PlotType.PolarColumn:
					case PlotType.PolarBar:
					case PlotType.RadarArea:
					case PlotType.RadarBubble:
					case PlotType.RadarScatter:
					case PlotType.RadarLine:
					case PlotType.RangeArea:
					case PlotType.RangeBar:
					case PlotType.RangeColumn:
					case PlotType.Gauge:
						return true;
					case PlotType.Candlestick:
					case PlotType.HighLowClose:
					case PlotType.HighLowOpenClose:
						return false;
				}

				return true;
			}
		}

		/// <summary>
		/// Types not in either list fall through to false, the opposite default from labels and
		/// backgrounds.
		/// </summary>
		internal bool SupportsPointBorders
		{
			get
			{
				switch (Type)
				{
					case PlotType.Line:
					case PlotType.Area:
					case PlotType.Scatter:
					case PlotType.Bubble:
					case PlotType.RadarArea:
					case PlotType.RadarBubble:
					case PlotType.RadarScatter:
					case PlotType.RadarLine:
					case PlotType.RangeArea:
						return false;
					case PlotType.Column:
					case PlotType.Bar:
					case PlotType.Pie:
					case PlotType.Pyramid:
					case PlotType.Funnel:
					case PlotType.Gantt:
					case PlotType.Candlestick:
					case PlotType.HighLowClose:
					case PlotType.HighLowOpenClose:
					case PlotType.PolarColumn:
					case PlotType.PolarBar:
					case PlotType.RangeBar:
					case PlotType.RangeColumn:
					case PlotType.Gauge:
						return true;
				}

				return false;
			}
		}

		/// <summary>
		/// HighLowClose and HighLowOpenClose get borders but no background. Candlestick gets both.
		/// Unlisted types default to true.
		/// </summary>
		internal bool SupportsPointBackground
		{
			get
			{
				switch (Type)
				{
					case PlotType.Column:
					case PlotType.Bar:
					case PlotType.Pie:
					case PlotType.Pyramid:
					case PlotType.Funnel:
					case PlotType.Gantt:
					case PlotType.Candlestick:
					case PlotType.PolarColumn:
					case PlotType.PolarBar:
					case PlotType.RangeBar:
					case PlotType.RangeColumn:
					case PlotType.Gauge:
						return true;
					case PlotType.Line:
					case PlotType.Area:
					case PlotType.Scatter:
					case PlotType.Bubble:
					case PlotType.HighLowClose:
					case PlotType.HighLowOpenClose:
					case PlotType.RadarArea:
					case PlotType.RadarBubble:
					case PlotType.RadarScatter:
					case PlotType.RadarLine:
					case PlotType.RangeArea:
						return false;
				}

				return true;
			}
		}

		/// <summary>
		/// True only for Pie, Funnel or Pyramid with at least two data series and no series
		/// groupings. Example: a Pie with three series and no groupings gives true; with one series
		/// it gives false.
		/// </summary>
		internal bool AppyDataTranform
		{
			get
			{
				if (Type == PlotType.Pie || Type == PlotType.Funnel || Type == PlotType.Pyramid)
				{
					if (DataSeries.Count >= 2)
					{
						return !SeriesGroupings.Any();
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Compares against Type.ToString(), so renaming enum members changes the result.
		/// </summary>
		internal bool SupportsPointMarkers
		{
			get
			{
				return MarkersPlots.Any(name => Type.ToString().Contains(name));
			}
		}
	}
}
