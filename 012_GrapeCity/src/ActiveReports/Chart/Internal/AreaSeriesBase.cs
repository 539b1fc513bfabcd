using System.Collections;
using System.Drawing;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// Renderers of areas under the points by index. dnq and dnr are the bottom and top of the
	/// plot along Y; with closeToBase the curve starts and ends on the bottom.
	/// </summary>
	internal abstract class AreaSeriesBase : IndexedSeriesBase
	{
		private readonly bool closeToBase;

		protected float dnq;

		protected float dnr;

		protected AreaSeriesBase(SeriesContext chart, bool closeToBase)
			: base(chart)
		{
			this.closeToBase = closeToBase;
		}

		protected override void LayoutItems(ChartLayout context, ref PlotState grid)
		{
			dnq = 0f;
			dnr = fvf.YAxis.Length;
			foreach (SeriesData data in dpz())
			{
				SeriesWrapper values = data.frs[GetSeriesIndex(SeriesIndexes.YValue)];
				ArrayList curve = new ArrayList();
				for (int i = firstIndex; i < firstIndex + visibleCount; i++)
					if (!values.IsPointEmpty(i))
						curve.Add(new PointF(fvf.XAxis.ToPixels(i + 0.5), fvf.YAxis.ToPixels(values[i])));
				if (closeToBase && curve.Count > 0)
				{
					curve.Insert(0, new PointF(((PointF)curve[0]).X, dnq));
					curve.Add(new PointF(((PointF)curve[curve.Count - 1]).X, dnq));
				}
				RenderAreaSeries(context, curve, data);
			}
		}

		protected abstract void RenderAreaSeries(ChartLayout context, ArrayList curve, SeriesData seriesData);
	}
}
