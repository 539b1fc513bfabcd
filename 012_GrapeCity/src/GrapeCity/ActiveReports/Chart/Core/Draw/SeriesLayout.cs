using System.Collections;
using System.Drawing;
using ActiveReports.Chart.Internal;

namespace GrapeCity.ActiveReports.Chart.Core.Draw
{
	/// <summary>
	/// Where the points of a group of series were placed, series by series, for their labels.
	/// </summary>
	internal sealed class SeriesLayout
	{
		private readonly SeriesContext context;
		private PointF[][] anchors = new PointF[0][];

		public SeriesLayout(SeriesContext context, RectangleF plot, float depth, bool stacked)
		{
			this.context = context;
		}

		/// <summary>Makes room for the given number of series of at most the given points.</summary>
		public void Reserve(int seriesCount, int pointCount)
		{
			anchors = new PointF[seriesCount][];
			for (int i = 0; i < seriesCount; i++)
				anchors[i] = new PointF[pointCount];
		}

		/// <summary>Records where a point of a series was placed.</summary>
		public void SetAnchor(int series, int point, PointF anchor)
		{
			if (series < anchors.Length && point >= 0 && point < anchors[series].Length)
				anchors[series][point] = anchor;
		}

		/// <summary>Ends the layout of the series: points placed outside the plot lose their anchor.</summary>
		public void EndLayout(IEnumerable series)
		{
			RectangleF local = new RectangleF(0f, 0f, context.XAxis.Length, context.YAxis.Length);
			foreach (PointF[] points in anchors)
				for (int i = 0; i < points.Length; i++)
					if (!local.Contains(points[i]))
						points[i] = PointF.Empty;
		}
	}
}
