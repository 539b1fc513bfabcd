/*
 * Represents one filled piece of an area series as an upper and a lower point list. Each list is
 * turned into a segmented line by the shared segment builder on first use and then cached.
 * Drawing, hit testing and shape export all flatten both lines into separate x and y coordinate
 * lists. They then join them into one outline: the upper coordinates followed by the lower ones
 * reversed. When both lines end at the same point, a slice of the lower line bounded by loaded
 * constants is used instead of a full copy. Drawing fills that outline and then strokes borders as
 * described by the render state's stroke margins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal partial class AreaShapeBase<TSeriesArea, TPoint> : IAreaPieceView
		where TSeriesArea : IAreaSeriesTraversal
		where TPoint : IPosition
	{

		protected readonly TSeriesArea seriesArea;
		/// <summary>
		/// Upper edge data points. _traverseUpperPoint walks them by index, and the segment builder
		/// uses them to make the upper segmented line.
		/// </summary>
		protected readonly List<TPoint> upperPoints;
		protected readonly List<TPoint> lowerPoints;
		/// <summary>
		/// Border points passed to the segment builder for both edges. ShouldDrawBorders treats the
		/// case where both are null specially.
		/// </summary>
		protected readonly IPoint upperStartBorder;
		protected readonly IPoint lowerEndBorder;
		protected readonly IAreaShapeLineBuilder segmentBuilder;
		/// <summary>
		/// Caches filled on first access by GetUpperSegmentedLine and GetLowerSegmentedLine. The
		/// setters replace them, and setting null forces a rebuild on the next access.
		/// </summary>
		ISegmentsProvider upperSegmentedLine;
		ISegmentsProvider lowerSegmentedLine;

		public IAreaSeriesTraversal _getSeriesArea()
		{
			return this.seriesArea;
		}

		/// <summary>
		/// The usable length of each line is the smaller of its x and y counts, so mismatched lists
		/// are measured by the shorter one. The method returns early when both lengths fall below
		/// their loaded thresholds. Otherwise it joins both lines, or copies whichever one has
		/// coordinates.
		/// </summary>
		public void _drawPiece(IRenderSurface surface, IRenderState state)
		{
			ISegmentsProvider upperLine = this.GetUpperSegmentedLine();
			ISegmentsProvider lowerLine = this.GetLowerSegmentedLine();
			List<double> upperXs = upperLine != null ? this.FlattenSegments(upperLine._getSegmentXs()) : new List<double>();
			List<double> upperYs = upperLine != null ? this.FlattenSegments(upperLine._getSegmentYs()) : new List<double>();
			List<double> lowerXs = lowerLine != null ? this.FlattenSegments(lowerLine._getSegmentXs()) : new List<double>();
			List<double> lowerYs = lowerLine != null ? this.FlattenSegments(lowerLine._getSegmentYs()) : new List<double>();
			int upperLength = (int) MathHelper.smaller(upperXs.Count, upperYs.Count);
			int lowerLength = (int) MathHelper.smaller(lowerXs.Count, lowerYs.Count);
			if (upperLength < ChartDataLoader.GetIntValue(3) && lowerLength < ChartDataLoader.GetIntValue(1))
			{
				return;
			}

			List<double> xs = new List<double>();
			List<double> ys = new List<double>();
			if (upperLength > ChartDataLoader.GetIntValue(0) && lowerLength > ChartDataLoader.GetIntValue(0))
			{
				// Compares the last x and the last y of both lines to detect a shared end point
				// before choosing how much of the lower line to append.
				if (ArrayExtensions.Get(upperXs, upperXs.Count - ChartDataLoader.GetIntValue(1)) == ArrayExtensions.Get(lowerXs, lowerXs.Count - ChartDataLoader.GetIntValue(1))
					&& ArrayExtensions.Get(upperYs, upperYs.Count - ChartDataLoader.GetIntValue(1)) == ArrayExtensions.Get(lowerYs, lowerYs.Count - ChartDataLoader.GetIntValue(1)))
				{
					xs = ArrayExtensions.concat(upperXs, ArrayExtensions.reverse(ArrayExtensions.slice(lowerXs, ChartDataLoader.GetIntValue(0), lowerXs.Count - ChartDataLoader.GetIntValue(1))));
					ys = ArrayExtensions.concat(upperYs, ArrayExtensions.reverse(ArrayExtensions.slice(lowerYs, ChartDataLoader.GetIntValue(0), lowerYs.Count - ChartDataLoader.GetIntValue(1))));
				}
				else
				{
					xs = ArrayExtensions.concat(upperXs, ArrayExtensions.reverse(ArrayExtensions.slice(lowerXs)));
					ys = ArrayExtensions.concat(upperYs, ArrayExtensions.reverse(ArrayExtensions.slice(lowerYs)));
				}
			}
			else if (upperLength > ChartDataLoader.GetIntValue(0))
			{
				xs = ArrayExtensions.slice(upperXs);
				ys = ArrayExtensions.slice(upperYs);
			}
			else
			{
				xs = ArrayExtensions.slice(lowerXs);
				ys = ArrayExtensions.slice(lowerYs);
			}

			// The caller's stroke width is saved, replaced for the fill, and restored before
			// DrawBorders. DrawBorders reads surface.strokeWidth to decide whether to outline the
			// polygon.
			double? strokeWidth = surface.strokeWidth;
			surface.strokeWidth = new double?(ChartDataLoader.GetDoubleValue(0));
			surface.drawPolygon(xs, ys, null, null);
			surface.strokeWidth = strokeWidth;
			this.DrawBorders(surface, state, xs, ys, upperXs, upperYs, lowerXs, lowerYs);
		}

		/// <summary>
		/// Unlike _drawPiece, only the lower line's counts choose the branch. When the lower line
		/// has no coordinates, the upper coordinates alone form the polygon passed to
		/// PolygonHelper.ContainsPointXY.
		/// </summary>
		public bool _contains(IPoint point)
		{
			ISegmentsProvider upperLine = this.GetUpperSegmentedLine();
			ISegmentsProvider lowerLine = this.GetLowerSegmentedLine();
			List<double> upperXs = upperLine != null ? this.FlattenSegments(upperLine._getSegmentXs()) : new List<double>();
			List<double> upperYs = upperLine != null ? this.FlattenSegments(upperLine._getSegmentYs()) : new List<double>();
			List<double> lowerXs = lowerLine != null ? this.FlattenSegments(lowerLine._getSegmentXs()) : new List<double>();
			List<double> lowerYs = lowerLine != null ? this.FlattenSegments(lowerLine._getSegmentYs()) : new List<double>();
			List<double> xs;
			List<double> ys;
			if (lowerXs.Count > ChartDataLoader.GetIntValue(0) && lowerYs.Count > ChartDataLoader.GetIntValue(0))
			{
				if (ArrayExtensions.Get(upperXs, upperXs.Count - ChartDataLoader.GetIntValue(1)) == ArrayExtensions.Get(lowerXs, lowerXs.Count - ChartDataLoader.GetIntValue(1))
					&& ArrayExtensions.Get(upperYs, upperYs.Count - ChartDataLoader.GetIntValue(1)) == ArrayExtensions.Get(lowerYs, lowerYs.Count - ChartDataLoader.GetIntValue(1)))
				{
					xs = ArrayExtensions.concat(upperXs, ArrayExtensions.reverse(ArrayExtensions.slice(lowerXs, ChartDataLoader.GetIntValue(0), lowerXs.Count - ChartDataLoader.GetIntValue(1))));
					ys = ArrayExtensions.concat(upperYs, ArrayExtensions.reverse(ArrayExtensions.slice(lowerYs, ChartDataLoader.GetIntValue(0), lowerYs.Count - ChartDataLoader.GetIntValue(1))));
				}
				else
				{
					xs = ArrayExtensions.concat(upperXs, ArrayExtensions.reverse(ArrayExtensions.slice(lowerXs)));
					ys = ArrayExtensions.concat(upperYs, ArrayExtensions.reverse(ArrayExtensions.slice(lowerYs)));
				}
			}
			else
			{
				xs = ArrayExtensions.slice(upperXs);
				ys = ArrayExtensions.slice(upperYs);
			}

			return PolygonHelper.ContainsPointXY(point, xs, ys);
		}

		/// <summary>
		/// Steps through upperPoints by index, passing each visited point and its index to the
		/// visitor. After each call, a non-null context with _cancel set stops the loop. The
		/// current point has already been visited, but the remaining ones are skipped.
		/// </summary>
		public void _traverseUpperPoint<TContext>(PositionedVisitor<IPosition, TContext> visitor, TContext context)
			where TContext : IEventState
		{
			for (int i = ChartDataLoader.GetIntValue(0);
					i < this.upperPoints.Count;
					i += ChartDataLoader.GetIntValue(1)
				)
			{
				visitor(ArrayExtensions.Get(this.upperPoints, i), i, context);
				if (context != null)
				{
					if (context._cancel)
					{
						break;
					}

				}

			}

		}

		public double _getUpperPointsLength()
		{
			return this.upperPoints.Count;
		}

		/// <summary>
		/// Mirrors _traverseUpperPoint over lowerPoints, with the same cancellation check after
		/// each visitor call.
		/// </summary>
		public void _traverseLowerPoint<TContext>(PositionedVisitor<IPosition, TContext> visitor, TContext context)
			where TContext : IEventState
		{
			for (int i = ChartDataLoader.GetIntValue(0);
					i < this.lowerPoints.Count;
					i += ChartDataLoader.GetIntValue(1)
				)
			{
				visitor(ArrayExtensions.Get(this.lowerPoints, i), i, context);
				if (context != null)
				{
					if (context._cancel)
					{
						break;
					}

				}

			}

		}

		public double _getLowerPointsLength()
		{
			return this.lowerPoints.Count;
		}

		/// <summary>
		/// Returns null when both usable lengths are below the threshold. When only the lower line
		/// is too short, it returns a polygon of the upper line alone. Otherwise it returns the
		/// joined outline. Unlike _drawPiece and _contains, the end-point check and the lower slice
		/// here are based on the usable lengths rather than the x list counts.
		/// </summary>
		public IPolylineShape _toPolygonShape()
		{
			ISegmentsProvider upperLine = this.GetUpperSegmentedLine();
			ISegmentsProvider lowerLine = this.GetLowerSegmentedLine();
			List<double> upperXs = upperLine != null ? this.FlattenSegments(upperLine._getSegmentXs()) : new List<double>();
			List<double> upperYs = upperLine != null ? this.FlattenSegments(upperLine._getSegmentYs()) : new List<double>();
			List<double> lowerXs = lowerLine != null ? this.FlattenSegments(lowerLine._getSegmentXs()) : new List<double>();
			List<double> lowerYs = lowerLine != null ? this.FlattenSegments(lowerLine._getSegmentYs()) : new List<double>();
			int upperLength = (int) MathHelper.smaller(upperXs.Count, upperYs.Count);
			int lowerLength = (int) MathHelper.smaller(lowerXs.Count, lowerYs.Count);
			if (upperLength < ChartDataLoader.GetIntValue(1) && lowerLength < ChartDataLoader.GetIntValue(1))
			{
				return null;
			}

			if (lowerLength < ChartDataLoader.GetIntValue(1))
			{
				return new PolygonShape2(this.ToPoints(upperXs, upperYs));
			}

			List<double> xs;
			List<double> ys;
			if (ArrayExtensions.Get(upperXs, upperLength - ChartDataLoader.GetIntValue(1)) == ArrayExtensions.Get(lowerXs, lowerLength - ChartDataLoader.GetIntValue(1))
				&& ArrayExtensions.Get(upperYs, upperLength - ChartDataLoader.GetIntValue(1)) == ArrayExtensions.Get(lowerYs, lowerLength - ChartDataLoader.GetIntValue(1)))
			{
				xs = ArrayExtensions.concat(upperXs, ArrayExtensions.reverse(ArrayExtensions.slice(lowerXs, ChartDataLoader.GetIntValue(0), lowerLength - ChartDataLoader.GetIntValue(1))));
				ys = ArrayExtensions.concat(upperYs, ArrayExtensions.reverse(ArrayExtensions.slice(lowerYs, ChartDataLoader.GetIntValue(0), lowerLength - ChartDataLoader.GetIntValue(1))));
			}
			else
			{
				xs = ArrayExtensions.concat(upperXs, ArrayExtensions.reverse(ArrayExtensions.slice(lowerXs)));
				ys = ArrayExtensions.concat(upperYs, ArrayExtensions.reverse(ArrayExtensions.slice(lowerYs)));
			}

			return new PolygonShape2(this.ToPoints(xs, ys));
		}

		/// <summary>
		/// Built on first call and cached. Both edges are built with the same upperStartBorder and
		/// lowerEndBorder, so the builder receives this shape and the point list to tell them
		/// apart.
		/// </summary>
		protected ISegmentsProvider GetUpperSegmentedLine()
		{
			if (this.upperSegmentedLine == null)
			{
				this.upperSegmentedLine = this.segmentBuilder._buildAreaShapeSegmentedLine<TPoint>(this, this.upperPoints, this.upperStartBorder, this.lowerEndBorder);
			}

			return this.upperSegmentedLine;
		}

		protected void SetUpperSegmentedLine(ISegmentsProvider line)
		{
			this.upperSegmentedLine = line;
		}

		/// <summary>
		/// Same lazy build and cache as the upper line, using lowerPoints.
		/// </summary>
		protected ISegmentsProvider GetLowerSegmentedLine()
		{
			if (this.lowerSegmentedLine == null)
			{
				this.lowerSegmentedLine = this.segmentBuilder._buildAreaShapeSegmentedLine<TPoint>(this, this.lowerPoints, this.upperStartBorder, this.lowerEndBorder);
			}

			return this.lowerSegmentedLine;
		}

		protected void SetLowerSegmentedLine(ISegmentsProvider line)
		{
			this.lowerSegmentedLine = line;
		}

		/// <summary>
		/// Only reached from DrawBorders. When both border points are null, it returns one loaded
		/// comparison if the upper list has a particular count or the state reports _isLowerSame.
		/// In every other case it returns the other comparison.
		/// </summary>
		private bool ShouldDrawBorders(IRenderState state)
		{
			if (this.upperPoints.Count == ChartDataLoader.GetIntValue(1))
			{
				if (this.upperStartBorder == null)
				{
					if (this.lowerEndBorder == null)
					{
						return ChartDataLoader.GetIntValue(0) != 0;
					}

				}

			}

			if (state._isLowerSame)
			{
				if (this.upperStartBorder == null)
				{
					if (this.lowerEndBorder == null)
					{
						return ChartDataLoader.GetIntValue(0) != 0;
					}

				}

			}

			return ChartDataLoader.GetIntValue(1) != 0;
		}

		/// <summary>
		/// When the state's stroke margins differ between sides, each side whose width exceeds the
		/// loaded threshold is stroked on its own. Top follows the upper line, bottom follows the
		/// lower line, left joins the first lower and upper points, and right joins their last
		/// points. The surface width is restored afterwards. With null or uniform margins, the
		/// joined outline is stroked once instead.
		/// </summary>
		private void DrawBorders(IRenderSurface surface, IRenderState state, List<double> xs, List<double> ys, List<double> upperXs, List<double> upperYs, List<double> lowerXs, List<double> lowerYs)
		{
			if (!this.ShouldDrawBorders(state))
			{
				return;
			}

			IMargins borders = state._strokeWidth;
			if (borders != null
					&& (borders.top != borders.right
					 || borders.top != borders.bottom
					 || borders.top != borders.left))
			{
				double? previousWidth = surface.strokeWidth;
				if (borders != null && borders.top > ChartDataLoader.GetDoubleValue(0))
				{
					surface.strokeWidth = new double?(borders.top);
					surface.drawLines(upperXs, upperYs, null, null);
				}

				if (borders != null && borders.bottom > ChartDataLoader.GetDoubleValue(0))
				{
					surface.strokeWidth = new double?(borders.bottom);
					surface.drawLines(lowerXs, lowerYs, null, null);
				}

				if (borders != null && borders.left > ChartDataLoader.GetDoubleValue(0))
				{
					surface.strokeWidth = new double?(borders.left);
					List<double> leftXs = new List<double>();
					// The left edge is only built when both lines have coordinates. If either list
					// is empty, leftXs or leftYs stays empty and the draw call below is skipped.
					if (lowerXs.Count > ChartDataLoader.GetIntValue(0) && upperXs.Count > ChartDataLoader.GetIntValue(0))
					{
						leftXs.Add(ArrayExtensions.Get(lowerXs, ChartDataLoader.GetIntValue(0)));
						leftXs.Add(ArrayExtensions.Get(upperXs, ChartDataLoader.GetIntValue(0)));
					}

					List<double> leftYs = new List<double>();
					if (lowerYs.Count > ChartDataLoader.GetIntValue(0) && upperYs.Count > ChartDataLoader.GetIntValue(0))
					{
						leftYs.Add(ArrayExtensions.Get(lowerYs, ChartDataLoader.GetIntValue(0)));
						leftYs.Add(ArrayExtensions.Get(upperYs, ChartDataLoader.GetIntValue(0)));
					}

					if (leftXs.Count > ChartDataLoader.GetIntValue(0) && leftYs.Count > ChartDataLoader.GetIntValue(0))
					{
						surface.drawLines(leftXs, leftYs, null, null);
					}

				}

				if (borders != null && borders.right > ChartDataLoader.GetDoubleValue(0))
				{
					surface.strokeWidth = new double?(borders.right);
					List<double> rightXs = new List<double>();
					// The right edge uses the last coordinate of each line, with the same
					// emptiness guards as the left edge.
					if (lowerXs.Count > ChartDataLoader.GetIntValue(0) && upperXs.Count > ChartDataLoader.GetIntValue(0))
					{
						rightXs.Add(ArrayExtensions.Get(lowerXs, lowerXs.Count - ChartDataLoader.GetIntValue(1)));
						rightXs.Add(ArrayExtensions.Get(upperXs, upperXs.Count - ChartDataLoader.GetIntValue(1)));
					}

					List<double> rightYs = new List<double>();
					if (lowerYs.Count > ChartDataLoader.GetIntValue(0) && upperYs.Count > ChartDataLoader.GetIntValue(0))
					{
						rightYs.Add(ArrayExtensions.Get(lowerYs, lowerYs.Count - ChartDataLoader.GetIntValue(1)));
						rightYs.Add(ArrayExtensions.Get(upperYs, upperYs.Count - ChartDataLoader.GetIntValue(1)));
					}

					if (rightXs.Count > ChartDataLoader.GetIntValue(0) && rightYs.Count > ChartDataLoader.GetIntValue(0))
					{
						surface.drawLines(rightXs, rightYs, null, null);
					}

				}

				surface.strokeWidth = previousWidth;
				return;
			}

			double? strokeWidth = surface.strokeWidth;
			// The whole-outline pass is skipped when the surface stroke width equals the loaded
			// constant.
			if (strokeWidth == ChartDataLoader.GetDoubleValue(0))
			{
				return;
			}

			// Fill is swapped for ChartColor.None and restored afterwards, so the outline pass
			// paints no interior over the fill drawn in _drawPiece.
			IColor fill = surface.Fill;
			surface.Fill = ChartColor.None();
			surface.drawPolygon(xs, ys, null, null);
			surface.Fill = fill;
		}

		/// <summary>
		/// Pairs x and y values by index up to the shorter of the two lists, so any unmatched
		/// trailing coordinates are dropped. Each point is wrapped in a one-element array for
		/// ArrayExtensions.Push.
		/// </summary>
		private List<IPoint> ToPoints(List<double> xs, List<double> ys)
		{
			List<IPoint> points = new List<IPoint>();
			double length = MathHelper.smaller(xs.Count, ys.Count);
			for (int i = ChartDataLoader.GetIntValue(0);
					i < length;
					i += ChartDataLoader.GetIntValue(1))
			{
				IPoint[] items = new IPoint[ChartDataLoader.GetIntValue(1)];
				items[ChartDataLoader.GetIntValue(0)] = new Point2D(ArrayExtensions.Get(xs, i), ArrayExtensions.Get(ys, i));
				ArrayExtensions.Push(points, items);
			}

			return points;
		}

		/// <summary>
		/// Returns null for a null position, a missing coordinate, or a NaN coordinate. Otherwise
		/// it returns a Point2D of the position.
		/// </summary>
		private IPoint ToPoint(IPosition position)
		{
			if (position != null)
			{
				double? x = position._getX();
				double? y = position._getY();
				if (x.HasValue && y.HasValue && !DoubleHelper.isNaN(x) && !DoubleHelper.isNaN(y))
				{
					return new Point2D(x.Value, y.Value);
				}

			}

			return null;
		}

		/// <summary>
		/// Calls GeometryUtil._getCrossPoint only when all four points are non-null, and returns
		/// null otherwise.
		/// </summary>
		private IPoint GetCrossPoint(IPoint start1, IPoint end1, IPoint start2, IPoint end2)
		{
			if (start1 != null)
			{
				if (end1 != null)
				{
					if (start2 != null)
					{
						if (end2 != null)
						{
							return GeometryUtil._getCrossPoint(start1, end1, start2, end2);
						}

					}

				}

			}

			return null;
		}

		/// <summary>
		/// Concatenates the segments into one coordinate list. The segment at the starting index is
		/// copied whole, and each later segment is sliced from a loaded start index before being
		/// appended. The loop counter is a double compared against the segment count.
		/// </summary>
		private List<double> FlattenSegments(List<List<double>> segments)
		{
			List<double> values = new List<double>();
			for (double i = ChartDataLoader.GetDoubleValue(0);
					i < segments.Count;
					i += ChartDataLoader.GetDoubleValue(1))
			{
				ArrayExtensions.Push(values, i == ChartDataLoader.GetDoubleValue(0) ? ArrayExtensions.toArray(ArrayExtensions.Get(segments, i)) : ArrayExtensions.toArray(ArrayExtensions.slice(ArrayExtensions.Get(segments, i), ChartDataLoader.GetIntValue(1))));
			}

			return values;
		}

	}

}
