using System;
using GrapeCity.ActiveReports.Chart.Core.Draw;
namespace ActiveReports.Chart.Internal
{
	/// <summary>
	///   Базовый класс серий, отображаемых по индексам точек.
	/// </summary>
	internal abstract class IndexedSeriesBase : SeriesBase
	{
		protected int firstIndex;

		protected int visibleCount;

		protected int seriesCount;

		public override void LayoutSeries(ChartLayout context, ref PlotState grid)
		{
			int maxCount = 0;
			seriesCount = 0;
			foreach (SeriesData item in GetSeries())
			{
				seriesCount++;
				maxCount = Math.Max(maxCount, item.Points.Count);
			}
			if (seriesCount != 0)
			{
				Axis2 axis = Group.XAxis;
				firstIndex = (int)axis.Minimum;
				// The window starts at Minimum, and its length is min(Maximum, largest point count) -
				// firstIndex. For example, Minimum 3, Maximum 10 and 8 points give 5.
				visibleCount = Math.Min((int)axis.Maximum, maxCount) - firstIndex;
				// An empty window or an axis with Maximum <= Minimum skips layout entirely.
				if (visibleCount > 0 && !(axis.Maximum <= axis.Minimum))
				{
					LayoutItems(context, ref grid);
				}
			}
		}

		public override int GetSeriesIndex(SeriesIndexes a)
		{
			return a switch
			{
				SeriesIndexes.Value => 0, 
				SeriesIndexes.YValue => 0, 
				SeriesIndexes.Count => 1, 
				_ => -1, 
			};
		}

		protected IndexedSeriesBase(SeriesContext chart)
			: base(chart)
		{
		}

		protected abstract void LayoutItems(ChartLayout context, ref PlotState grid);
	}
}
