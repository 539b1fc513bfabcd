using System.Collections;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// A series renderer: lays out the series of one group of an area onto a chart layout.
	/// </summary>
	internal abstract class SeriesBase
	{
		/// <summary>The group's series and axes.</summary>
		protected readonly SeriesContext Group;

		protected SeriesBase(SeriesContext chart)
		{
			Group = chart;
		}

		/// <summary>The series of the group.</summary>
		protected IEnumerable GetSeries()
		{
			return Group.Series;
		}

		public abstract void LayoutSeries(ChartLayout context, ref PlotState grid);

		/// <summary>The place of the value set of a role, -1 when not read; Count gives how many sets are read.</summary>
		public abstract int GetSeriesIndex(SeriesIndexes a);

		public abstract LegendItem[] GetLegendItems(SeriesData a);

		protected LegendItem[] MakeLegendItems(SeriesData data, StdLegendMarkers marker)
		{
			return new LegendItem[] { new StandardLegendItem(data, marker) };
		}

		/// <summary>The mark that fits the series' style.</summary>
		protected StdLegendMarkers GetLegendMarker(SeriesData data)
		{
			if (data.Style is GrapeCity.ActiveReports.Chart.Core.Objects.FillSeriesElement)
				return StdLegendMarkers.Area;
			if (data.Style is GrapeCity.ActiveReports.Chart.Core.Objects.LineElement)
				return StdLegendMarkers.Line;
			return StdLegendMarkers.Bar;
		}
	}
}
