/*
 * Draws one plot area: it fills the back color, fixes an inner plot rectangle, and takes the slot
 * count from the longest series. The Y range spans every group's values and always takes in zero,
 * unless the Y axis' Min or Max replace its ends. Axes and category labels come next, then each
 * group in ZOrder. A group whose type has a series renderer is laid out by Render through a shared
 * ChartLayout and PlotState; other groups are drawn here as bars, filled areas, circles or lines,
 * and each drawn point can add an image-map area.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;
using System.Linq;
using ActiveReports.Chart.Internal;
using GrapeCity.ActiveReports.Chart.Core.Draw;
using GrapeCity.ActiveReports.Chart.Graphics;

namespace GrapeCity.ActiveReports.Chart.Core
{
	/// <summary>
	/// A plot area: its axes, and its series groups drawn over them, the Y range taking in zero.
	/// Groups of types with a series renderer are laid out by it; bars, point markers and the
	/// other types are drawn here, points placed by index along X and by value along Y.
	/// </summary>
	internal sealed class AreaElement : LayoutItem
	{
		public SeriesGroups Groups { get; } = new SeriesGroups();

		public object XAxisElement { get; set; }

		/// <summary>The value axis; its Min/Max, where set, bound the plot's values.</summary>
		public object YAxisElement { get; set; }

		public bool DrawWithInsideLegend { get; set; }

		public bool ZeroBased { get; set; }

		public int ForceRightAnglProjection { get; set; }

		public float VerticalRotation { get; set; }

		public bool SwapAxes { get; set; }

		public Color BackColor { get; set; } = Color.Transparent;

		private enum Kind
		{
			Line,
			Bar,
			Area,
			Points
		}

		/// <summary>
		/// Any type not listed falls back to Line, so unknown types are drawn as lines.
		/// </summary>
		private static Kind KindOf(ChartType type)
		{
			switch (type)
			{
				case ChartType.Bar2D:
				case ChartType.Bar3D:
				case ChartType.ClusteredBar:
				case ChartType.StackedBar:
				case ChartType.StackedBar3D:
				case ChartType.StackedBar100Pct:
				case ChartType.StackedBar3D100Pct:
				case ChartType.HorizontalBar:
				case ChartType.HorizontalBar3D:
				case ChartType.XYBar:
				case ChartType.Bar:
				case ChartType.ClientizedBar:
				case ChartType.StackedXYBar:
				case ChartType.StackedXYBar100:
				case ChartType.StackedBar100:
				case ChartType.StepBar:
					return Kind.Bar;
				case ChartType.Area:
				case ChartType.Area3D:
				case ChartType.StackedArea:
				case ChartType.StackedArea3D:
				case ChartType.StackedArea100Pct:
				case ChartType.StackedArea3D100Pct:
				case ChartType.XYArea:
				case ChartType.StackedXYArea:
				case ChartType.StackedXYArea100:
				case ChartType.StackedArea100:
					return Kind.Area;
				case ChartType.Scatter:
				case ChartType.PlotXY:
				case ChartType.Bubble:
				case ChartType.BubbleXY:
				case ChartType.ScatterPlotXY:
					return Kind.Points;
				default:
					return Kind.Line;
			}
		}

		protected override void DrawContent(BorderInfo context)
		{
			System.Drawing.Graphics g = context.Graphics;
			if (BackColor.A > 0)
				using (Brush back = new SolidBrush(context.Color(BackColor)))
					g.FillRectangle(back, Bounds);
			// The plot leaves 40 px on the left for the min and max labels, which are drawn 38 px
			// wide from the area's left edge, and 24 px below for category labels drawn 4 px under
			// it and 18 px high. An area too small for this draws only its back color.
			RectangleF plot = RectangleF.FromLTRB(Bounds.Left + 40f, Bounds.Top + 10f, Bounds.Right - 10f, Bounds.Bottom - 24f);
			if (plot.Width <= 0f || plot.Height <= 0f)
				return;

			List<SeriesElement> groups = new List<SeriesElement>();
			for (int n = 0; n < Groups.Count; n++)
				groups.Add(Groups.GetAt(n));
			// OrderBy is stable, so groups with equal ZOrder keep their collection order, and
			// later groups paint over earlier ones.
			groups = groups.OrderBy(group => group.ZOrder).ToList();
			// count becomes the longest series' point count, and bars counts bar series over all
			// groups rather than groups. min and max start at 0 so the range takes in zero: values
			// 5..20 give 0..20.
			int count = 0;
			double min = 0.0;
			double max = 0.0;
			int bars = 0;
			foreach (SeriesElement group in groups)
				foreach (DataSeries series in group.DataSeries)
				{
					count = Math.Max(count, series.Points.Count);
					if (KindOf(group.ChartType) == Kind.Bar)
						bars++;
					// For renderers that read only a point's first Y value, the point's other
					// values are kept out of the range.
					bool firstOnly = SeriesRenderers.FirstValueOnly(SeriesRenderers.Create(group.ChartType, null));
					foreach (DataSeries.Point point in series.Points)
						for (int v = 0; v < point.YValues.Length && (v == 0 || !firstOnly); v++)
						{
							min = Math.Min(min, point.YValues[v]);
							max = Math.Max(max, point.YValues[v]);
						}
				}
			AxisElement yAxis = YAxisElement as AxisElement;
			// A set axis Min or Max replaces the data's end outright, so values beyond it map to
			// places outside the plot.
			if (yAxis != null && !double.IsNaN(yAxis.Min))
				min = yAxis.Min;
			if (yAxis != null && !double.IsNaN(yAxis.Max))
				max = yAxis.Max;
			// Keeps the division in toY from being by zero: with every value 0 the range becomes
			// 0..1.
			if (max == min)
				max = min + 1.0;
			// Each point gets an equal slot and sits at its middle: a 400 px plot with 4 points
			// gives 100 px slots and X places at Left+50, +150, +250 and +350.
			float slot = plot.Width / Math.Max(1, count);
			Func<int, float> toX = index => plot.Left + slot * (index + 0.5f);
			// min maps to the plot's bottom and max to its top, because screen Y grows downwards.
			Func<double, float> toY = value => plot.Bottom - (float)((value - min) / (max - min)) * plot.Height;

			DrawAxes(context, plot, groups, count, min, max, toX);

			int bar = 0;
			ChartLayout layout = new ChartLayout(context, plot);
			// All groups share the layout and state; state goes to each renderer by ref, so it
			// sees what the renderers before it left there.
			PlotState state = new PlotState(plot, 0f);
			foreach (SeriesElement group in groups)
			{
				// Smoothing is set per group before Render, so renderer-drawn groups follow it
				// too; a mode of Text alone leaves the graphics unsmoothed.
				g.SmoothingMode = group.AntiAliasing == AntiAliasMode.Graphics || group.AntiAliasing == AntiAliasMode.Both ? SmoothingMode.AntiAlias : SmoothingMode.None;
				if (Render(group, layout, ref state, count, min, max))
					continue;
				foreach (DataSeries series in group.DataSeries)
				{
					Color color = context.Color(series.Color);
					List<PointF> points = new List<PointF>();
					for (int i = 0; i < series.Points.Count; i++)
						if (series.Points[i].YValues.Length > 0)
							points.Add(new PointF(toX(i), toY(series.Points[i].YValues[0])));
					switch (KindOf(group.ChartType))
					{
						case Kind.Bar:
							// The bar series share 80% of the slot: with a slot of 100 and 2 bar
							// series each bar is 40 wide, the first spanning center-40..center and
							// the second center..center+40.
							float width = slot * 0.8f / Math.Max(1, bars);
							using (Brush brush = new SolidBrush(color))
								for (int i = 0; i < points.Count; i++)
								{
									float zero = toY(0.0);
									// Taking the Min and Max of the zero line and the value lets
									// negative values hang below zero.
									RectangleF rect = RectangleF.FromLTRB(toX(i) - slot * 0.4f + width * bar, Math.Min(zero, points[i].Y), toX(i) - slot * 0.4f + width * (bar + 1), Math.Max(zero, points[i].Y));
									g.FillRectangle(brush, rect);
									Map(context, rect, series, i);
								}
							bar++;
							break;
						case Kind.Area:
							// The outline runs along the points and back along the zero line to
							// close the fill; a single point gives no area.
							if (points.Count > 1)
							{
								List<PointF> outline = new List<PointF>(points);
								outline.Add(new PointF(points[points.Count - 1].X, toY(0.0)));
								outline.Add(new PointF(points[0].X, toY(0.0)));
								using (Brush brush = new SolidBrush(color))
									g.FillPolygon(brush, outline.ToArray());
							}
							break;
						case Kind.Points:
							using (Brush brush = new SolidBrush(color))
								foreach (PointF point in points)
									g.FillEllipse(brush, point.X - 4f, point.Y - 4f, 8f, 8f);
							break;
						default:
							// DrawLines needs at least two points.
							if (points.Count > 1)
								using (Pen pen = new Pen(color, 3f))
									g.DrawLines(pen, points.ToArray());
							break;
					}
					// Bars were already mapped by their rectangles; the other kinds map an 8 px
					// square around each point.
					if (KindOf(group.ChartType) != Kind.Bar)
						for (int i = 0; i < points.Count; i++)
							Map(context, new RectangleF(points[i].X - 4f, points[i].Y - 4f, 8f, 8f), series, i);
				}
			}
		}

		/// <summary>
		/// Lays the group out with its type's renderer, against a Y axis of the area's range and an
		/// X axis of the point places, or of the X values for renderers that read them; false when
		/// the type has no renderer.
		/// </summary>
		private static bool Render(SeriesElement group, ChartLayout layout, ref PlotState state, int count, double min, double max)
		{
			// X runs over the point indexes 0..count and Y over the area's range, both measured in
			// plot pixels.
			SeriesContext series = new SeriesContext(new Axis2(0, count, state.Plot.Width), new Axis2(min, max, state.Plot.Height));
			SeriesBase renderer = SeriesRenderers.Create(group.ChartType, series);
			if (renderer == null)
				return false;
			foreach (DataSeries data in group.DataSeries)
				series.Series.Add(SeriesRenderers.CreateData(renderer, data));
			// A non-negative place means the renderer reads X values. The X axis then spans their
			// range padded by half a unit on each side, so X values 1..5 give 0.5..5.5.
			int xPlace = renderer.GetSeriesIndex(SeriesIndexes.XValue);
			if (xPlace >= 0)
			{
				double xMin = double.MaxValue;
				double xMax = double.MinValue;
				foreach (SeriesData data in series.Series)
				{
					double low;
					double high;
					data.ValueSets[xPlace].GetMinMax(out low, out high);
					xMin = Math.Min(xMin, low);
					xMax = Math.Max(xMax, high);
				}
				// With no series, xMin stays above xMax and the index axis is kept.
				if (xMin <= xMax)
					series.XAxis = new Axis2(xMin - 0.5, xMax + 0.5, state.Plot.Width);
			}
			renderer.LayoutSeries(layout, ref state);
			return true;
		}

		/// <summary>
		/// Draws the left and bottom axis lines and the range ends as G4 text beside the plot.
		/// Category labels are taken from the first series found in ZOrder.
		/// </summary>
		private void DrawAxes(BorderInfo context, RectangleF plot, List<SeriesElement> groups, int count, double min, double max, Func<int, float> toX)
		{
			System.Drawing.Graphics g = context.Graphics;
			AxisElement xAxis = XAxisElement as AxisElement;
			using (Pen pen = new Pen(context.Color(Color.Black)))
			using (Brush text = new SolidBrush(context.Color(Color.Black)))
			using (StringFormat right = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })
			using (StringFormat center = new StringFormat { Alignment = StringAlignment.Center })
			{
				g.DrawLine(pen, plot.Left, plot.Top, plot.Left, plot.Bottom);
				g.DrawLine(pen, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
				g.DrawString(max.ToString("G4", CultureInfo.CurrentCulture), context.Font, text, new RectangleF(Bounds.Left, plot.Top - 8f, 38f, 16f), right);
				g.DrawString(min.ToString("G4", CultureInfo.CurrentCulture), context.Font, text, new RectangleF(Bounds.Left, plot.Bottom - 8f, 38f, 16f), right);
				DataSeries first = groups.SelectMany(group => group.DataSeries).FirstOrDefault();
				// Category labels stand at the point places; series placed by X values have none.
				SeriesBase renderer = groups.Count > 0 ? SeriesRenderers.Create(groups[0].ChartType, null) : null;
				if (first == null || (renderer != null && renderer.GetSeriesIndex(SeriesIndexes.XValue) >= 0))
					return;
				// Labels stop at count, so they line up with the places toX gives to point
				// indexes.
				for (int i = 0; i < first.Points.Count && i < count; i++)
				{
					object x = first.Points[i].XValue;
					// The X axis' AxisFormat is used only for values that are IFormattable; other
					// values are converted with the current culture.
					string label = x is IFormattable && xAxis != null && xAxis.AxisFormat != null
						? ((IFormattable)x).ToString(xAxis.AxisFormat, CultureInfo.CurrentCulture)
						: Convert.ToString(x, CultureInfo.CurrentCulture);
					g.DrawString(label ?? string.Empty, context.Font, text, new RectangleF(toX(i) - 40f, plot.Bottom + 4f, 80f, 18f), center);
				}
			}
		}

		/// <summary>
		/// Adds a hotspot only when the context holds an image map; the hotspot carries the series'
		/// text and the point's index.
		/// </summary>
		private static void Map(BorderInfo context, RectangleF bounds, DataSeries series, int index)
		{
			if (context.ImageMap != null)
				context.ImageMap.Areas.Add(new GrapeCity.ActiveReports.Chart.Graphics.ImageMapArea(bounds, series.Text, index));
		}
	}
}
