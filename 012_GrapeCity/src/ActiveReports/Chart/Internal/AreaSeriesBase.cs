using System.Collections;
using System.Drawing;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// Renderers of areas under the points by index. PlotBottom and PlotTop are the bottom and top of the
	/// plot along Y; with closeToBase the curve starts and ends on the bottom.
	/// </summary>
	internal abstract class AreaSeriesBase : IndexedSeriesBase
	{
		private readonly bool closeToBase;

		protected float PlotBottom;

		protected float PlotTop;

		protected AreaSeriesBase(SeriesContext chart, bool closeToBase)
			: base(chart)
		{
			this.closeToBase = closeToBase;
		}

		protected override void LayoutItems(ChartLayout context, ref PlotState grid)
		{
			PlotBottom = 0f;
			PlotTop = Group.YAxis.Length;
			foreach (SeriesData data in GetSeries())
			{
				SeriesWrapper values = data.ValueSets[GetSeriesIndex(SeriesIndexes.YValue)];
				ArrayList curve = new ArrayList();
				for (int i = firstIndex; i < firstIndex + visibleCount; i++)
					if (!values.IsPointEmpty(i))
						curve.Add(new PointF(Group.XAxis.ToPixels(i + 0.5), Group.YAxis.ToPixels(values[i])));
				if (closeToBase && curve.Count > 0)
				{
					curve.Insert(0, new PointF(((PointF)curve[0]).X, PlotBottom));
					curve.Add(new PointF(((PointF)curve[curve.Count - 1]).X, PlotBottom));
				}
				RenderAreaSeries(context, curve, data);
			}
		}

		protected abstract void RenderAreaSeries(ChartLayout context, ArrayList curve, SeriesData seriesData);
	}
}
