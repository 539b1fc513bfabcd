/*
 * Lays out each series of the group as one shape drawn through its points, placed by their X and Y
 * values rather than by index. Subclasses supply the shape for a series' style and draw it.
 * LayoutSeries reads the value sets at the places GetSeriesIndex gives, so the two must stay in
 * step.
 */
using System.Collections.Generic;
using System.Drawing;
using GrapeCity.ActiveReports.Chart.Core.Objects;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// Renderers of a shape through the points placed by their X and Y values.
	/// </summary>
	internal abstract class ShapeSeriesBase : SeriesBase
	{
		protected ShapeSeriesBase(SeriesContext chart)
			: base(chart)
		{
		}

		public override void LayoutSeries(ChartLayout context, ref PlotState grid)
		{
			foreach (SeriesData data in GetSeries())
			{
				SeriesShape shape = CreateShape(data.Style as SeriesItem);
				// A style the subclass makes no shape for leaves that series undrawn.
				if (shape == null)
					continue;
				SeriesWrapper xValues = data.ValueSets[GetSeriesIndex(SeriesIndexes.XValue)];
				SeriesWrapper yValues = data.ValueSets[GetSeriesIndex(SeriesIndexes.YValue)];
				List<PointF> points = new List<PointF>();
				// A point missing either its X or its Y value is left out of the shape.
				for (int i = 0; i < data.Points.Count; i++)
					if (!xValues.IsPointEmpty(i) && !yValues.IsPointEmpty(i))
						points.Add(new PointF(Group.XAxis.ToPixels(xValues[i]), Group.YAxis.ToPixels(yValues[i])));
				LineElement line = data.Style as LineElement;
				DrawShape(context, shape, points.ToArray(), line != null ? line.LineJoin : LineJoin.Round);
			}
		}

		/// <summary>
		/// X is read at place 0 and Y at place 1, with Value sharing Y's place, so two sets are
		/// read.
		/// </summary>
		public override int GetSeriesIndex(SeriesIndexes a)
		{
			return a switch
			{
				SeriesIndexes.XValue => 0,
				SeriesIndexes.YValue => 1,
				SeriesIndexes.Value => 1,
				SeriesIndexes.Count => 2,
				_ => -1,
			};
		}

		public override LegendItem[] GetLegendItems(SeriesData a)
		{
			return MakeLegendItems(a, StdLegendMarkers.Line);
		}

		protected abstract SeriesShape CreateShape(SeriesItem item);

		protected abstract void DrawShape(ChartLayout context, SeriesShape shape, PointF[] points, LineJoin join);
	}
}
