using System.Drawing;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// Renderers of financial series: each shown point is drawn at the center of its place along
	/// X, between Attach and Detach of its series.
	/// </summary>
	internal abstract class FinancialSeriesBase : IndexedSeriesBase
	{
		protected FinancialSeriesBase(SeriesContext chart)
			: base(chart)
		{
		}

		protected override void LayoutItems(ChartLayout context, ref PlotState grid)
		{
			foreach (SeriesData data in GetSeries())
			{
				Attach(context, data);
				for (int outer = 0; outer < visibleCount; outer++)
				{
					PointF point;
					GetCandlePoint(context, Group.XAxis.ToPixels(firstIndex + outer + 0.5), outer, out point);
				}
				Detach(context, data);
			}
		}

		public override LegendItem[] GetLegendItems(SeriesData a)
		{
			return MakeLegendItems(a, GetLegendMarker(a));
		}

		protected abstract void Attach(ChartLayout context, SeriesData seriesData);

		protected abstract void Detach(ChartLayout context, SeriesData seriesData);

		protected abstract void GetCandlePoint(ChartLayout context, float groupPosition, int outerIndex, out PointF outValue);
	}
}
