using System.Collections;
using System.Drawing;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// Renderers of lines through the points by index: each series' curve is the centers of its
	/// shown non-empty points.
	/// </summary>
	internal abstract class LineSeriesBase : IndexedSeriesBase
	{
		protected LineSeriesBase(SeriesContext chart)
			: base(chart)
		{
		}

		protected override void LayoutItems(ChartLayout context, ref PlotState grid)
		{
			foreach (SeriesData data in GetSeries())
			{
				SeriesWrapper values = data.ValueSets[GetSeriesIndex(SeriesIndexes.YValue)];
				ArrayList curve = new ArrayList();
				for (int i = firstIndex; i < firstIndex + visibleCount; i++)
					if (!values.IsPointEmpty(i))
						curve.Add(new PointF(Group.XAxis.ToPixels(i + 0.5), Group.YAxis.ToPixels(values[i])));
				RenderLineSeries(context, curve, data);
			}
		}

		protected abstract void RenderLineSeries(ChartLayout context, ArrayList curve, SeriesData seriesData);
	}
}
