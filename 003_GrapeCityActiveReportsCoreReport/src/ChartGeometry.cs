/*
 * Static geometry helpers for chart label layout: rotating points about a centre, normalising
 * angles to the range 0 to 2π, testing angles against arcs, and testing whether rotated rectangles
 * and polylines with a stroke width intersect. A segment wider than 1 becomes a RotatedShape
 * rectangle built from its length, direction and midpoint, and GeometryUtils._whetherIntersect
 * compares those rectangles. Thinner segments are tested as zero-width lines. Two segments use the
 * orientation test. A polyline is first rotated into the rectangle's own frame so it can be
 * clipped against an axis-aligned box. No state is kept between calls apart from the short-lived
 * PointRotator used for that mapping.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ChartGeometry
	{
		/// <summary>
		/// Moves the point so the centre becomes the origin, rotates it, then moves it back; with
		/// standard sine and cosine, rotating (2,1) about (1,1) by π/2 gives (1,2).
		/// </summary>
		public static IPoint rotatePoint(double x, double y, double centerX, double centerY, double angle)
		{
			IPoint rotated = RotateVector(x - centerX, y - centerY, angle);
			return new Point2D(rotated.X + centerX, rotated.Y + centerY);
		}
		/// <summary>
		/// Applies the 2D rotation matrix [cos −sin; sin cos] to the vector.
		/// </summary>
		private static IPoint RotateVector(double x, double y, double angle)
		{
			double sin = MathHelper.sin(angle);
			double cos = MathHelper.cos(angle);
			return new Point2D(x * cos - y * sin, x * sin + y * cos);
		}
		/// <summary>
		/// Inclusive range test that accepts the bounds in either order, so isBetween(3, 5, 1) is
		/// true through the second check.
		/// </summary>
		public static bool isBetween(double value, double bound1, double bound2)
		{
			if (bound1 <= value)
			{
				if (bound2 >= value)
				{
					return true;
				}
			}
			return bound2 <= value && bound1 >= value;
		}
		/// <summary>
		/// atan2 returns values from −π to π, and negative results are shifted up by 2π; a point
		/// straight below the origin in numeric y gives −π/2, which becomes 3π/2.
		/// </summary>
		public static double __getAngleByPoints(IPoint point, IPoint origin)
		{
			double angle = MathHelper.atan2(point.Y - origin.Y, point.X - origin.X);
			if (angle < 0)
			{
				angle += MathHelpers.TwoPi;
			}
			return angle;
		}
		/// <summary>
		/// Also tries the angle shifted by ±2π so arcs that cross zero or lie outside 0..2π still
		/// match; with start −0.5, end 0.5 and angle 6.1, the value 6.1−2π ≈ −0.18 falls inside.
		/// </summary>
		public static bool __isFitAngle(double angle, double start, double end)
		{
			return isBetween(angle, start, end) || isBetween(angle + MathHelpers.TwoPi, start, end) || isBetween(angle - MathHelpers.TwoPi, start, end);
		}
		/// <summary>
		/// Returns length, direction angle and midpoint as an untyped list; CreateLineShape reads
		/// them back by index and casts them, so this order must not change.
		/// </summary>
		private static List<object> GetLineMetrics(IPoint start, IPoint end)
		{
			double x1 = start.X;
			double y1 = start.Y;
			double x2 = end.X;
			double y2 = end.Y;
			return new List<object>()
			{
				_lineSpace(start, end),
				MathHelper.atan2(y2 - y1, x2 - x1),
				new Point2D((x1 + x2) / 2, (y1 + y2) / 2)
			};
		}
		/// <summary>
		/// The rectangle runs along the segment for its full length, is as thick as the stroke
		/// width, and is centred on the midpoint.
		/// </summary>
		private static RotatedShape CreateLineShape(IPoint start, IPoint end, double width)
		{
			List<object> metrics = GetLineMetrics(start, end);
			double length = (double) ArrayExtensions.Get(metrics, 0);
			double angle = (double) ArrayExtensions.Get(metrics, 1);
			IPoint center = (IPoint) ArrayExtensions.Get(metrics, 2);
			return new RotatedShape(center.X, center.Y, length, width, angle);
		}
		/// <summary>
		/// A null list or one with fewer than two points never intersects.
		/// </summary>
		public static bool _isRectangleShapeIntersectsWithLines(RotatedShape shape, List<IPoint> points, double lineWidth)
		{
			if (points != null && points.Count > 1)
			{
				double last = points.Count - 1;
				// Wide strokes turn each segment into its own rectangle and stop at the first hit;
				// thin strokes use the cheaper polyline clipping.
				if (lineWidth > 1)
				{
					for (int index = 0; index < last; index++)
					{
						RotatedShape lineShape = CreateLineShape(ArrayExtensions.Get(points, index), ArrayExtensions.Get(points, index + 1), lineWidth);
						if (GeometryUtils._whetherIntersect(shape, lineShape))
						{
							return true;
						}
					}
					return false;
				}
				return IsRectangleIntersectsWithPolyline(shape, points);
			}
			return false;
		}
		/// <summary>
		/// Rotates every point by the negative of the shape's angle about its centre, which turns
		/// the shape into an axis-aligned box of its Size so plain edge tests apply.
		/// </summary>
		private static bool IsRectangleIntersectsWithPolyline(RotatedShape shape, List<IPoint> points)
		{
			if (points != null && points.Count > 1)
			{
				PointRotator rotator = new PointRotator();
				ISize size = shape.Size;
				IPoint centre = shape.center;
				rotator.CenterX = centre.X;
				rotator.CenterY = centre.Y;
				rotator.Angle = shape.angle;
				List<IPoint> rotatedPoints = ArrayExtensions.Map<IPoint, IPoint>(points, rotator.RotatePointAroundCenter);
				IRectangle rect = new Rectangle(rotator.CenterX - size.width / 2, rotator.CenterY - size.height / 2, size.width, size.height);
				int last = rotatedPoints.Count - 1;
				for (int index = 0; index < last; index++)
				{
					if (IsSegmentIntersectsRectangle(rect, ArrayExtensions.Get(rotatedPoints, index), ArrayExtensions.Get(rotatedPoints, index + 1)))
					{
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Tests whether the segment crosses the line of any box edge at a point inside that edge's
		/// span, solving the segment's line equation at each edge it spans.
		/// </summary>
		private static bool IsSegmentIntersectsRectangle(IRectangle rect, IPoint start, IPoint end)
		{
			double x1 = start.X;
			double y1 = start.Y;
			double x2 = end.X;
			double y2 = end.Y;
			double left = rect.Left;
			double right = rect.right;
			double top = rect.Top;
			double bottom = rect.bottom;
			double dx = x2 - x1;
			bool topBetween = isBetween(top, y1, y2);
			bool bottomBetween = isBetween(bottom, y1, y2);
			// A vertical segment has no slope; it hits when its x lies within left..right and it
			// spans the top or the bottom.
			if (dx == 0)
			{
				return isBetween(x1, left, right) && (topBetween || bottomBetween);
			}
			double dy = y2 - y1;
			bool leftBetween = isBetween(left, x1, x2);
			bool rightBetween = isBetween(right, x1, x2);
			// A horizontal segment hits when its y lies within top..bottom and it spans the left
			// or the right edge.
			if (dy == 0)
			{
				return isBetween(y1, top, bottom) && (leftBetween || rightBetween);
			}
			if (leftBetween || rightBetween)
			{
				// Finds the segment's y at the chosen vertical edge; for (0,0)-(4,4) with left 1,
				// right 3, top 2, bottom 5, the left edge gives y=1 (a miss), and the right edge
				// then gives y=3 (a hit).
				double offset = dy * ((leftBetween ? left : right) - x1) / dx;
				if (isBetween(y1 + offset, top, bottom))
				{
					return true;
				}
				if (leftBetween && rightBetween)
				{
					offset = dy * (right - x1) / dx;
					if (isBetween(y1 + offset, top, bottom))
					{
						return true;
					}
				}
			}
			if (topBetween || bottomBetween)
			{
				// Finds the segment's x where it meets the top or bottom edge, using the inverse
				// slope.
				if (isBetween(((topBetween ? top : bottom) - y1) * dx / dy + x1, left, right))
				{
					return true;
				}
				if (topBetween && bottomBetween)
				{
					if (isBetween((bottom - y1) * dx / dy + x1, left, right))
					{
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// If either list is null the result is false; otherwise every segment of the first line is
		/// compared with every segment of the second.
		/// </summary>
		public static bool __isLinesIntersect(List<IPoint> firstLine, double firstWidth, List<IPoint> secondLine, double secondWidth)
		{
			if (firstLine != null && secondLine != null)
			{
				double firstLast = firstLine.Count - 1;
				double secondLast = secondLine.Count - 1;
				for (int first = 0; first < firstLast; first++)
				{
					IPoint firstStart = ArrayExtensions.Get(firstLine, first);
					IPoint firstEnd = ArrayExtensions.Get(firstLine, first + 1);
					for (int second = 0; second < secondLast; second++)
					{
						IPoint secondStart = ArrayExtensions.Get(secondLine, second);
						IPoint secondEnd = ArrayExtensions.Get(secondLine, second + 1);
						if (IsTwoLineIntersectWithWidth(firstStart, firstEnd, firstWidth, secondStart, secondEnd, secondWidth))
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		private static bool IsPointOnSegment(IPoint start, IPoint point, IPoint end)
		{
			return isBetween(point.X, start.X, end.X) && isBetween(point.Y, start.Y, end.Y);
		}
		/// <summary>
		/// Sign of the cross product: 0 means collinear, and 1 and 2 stand for the two turn
		/// directions.
		/// </summary>
		private static double GetOrientation(IPoint p, IPoint q, IPoint r)
		{
			double value = (q.Y - p.Y) * (r.X - q.X) - (q.X - p.X) * (r.Y - q.Y);
			return value == 0 ? 0 : value > 0 ? 1 : 2;
		}
		public static bool isTwoLineIntersect(IPoint p1, IPoint q1, IPoint p2, IPoint q2)
		{
			double o1 = GetOrientation(p1, q1, p2);
			double o2 = GetOrientation(p1, q1, q2);
			double o3 = GetOrientation(p2, q2, p1);
			double o4 = GetOrientation(p2, q2, q1);
			// The general case: each segment's endpoints lie on opposite sides of the other
			// segment.
			if (o1 != o2 && o3 != o4)
			{
				return true;
			}
			// The collinear cases count as a hit only if the point lies within the other segment's
			// bounding box.
			if (o1 == 0 && IsPointOnSegment(p1, p2, q1))
			{
				return true;
			}
			if (o2 == 0 && IsPointOnSegment(p1, q2, q1))
			{
				return true;
			}
			if (o3 == 0 && IsPointOnSegment(p2, p1, q2))
			{
				return true;
			}
			if (o4 == 0 && IsPointOnSegment(p2, q1, q2))
			{
				return true;
			}
			return false;
		}
		private static bool IsTwoLineIntersectWithWidth(IPoint firstStart, IPoint firstEnd, double firstWidth, IPoint secondStart, IPoint secondEnd, double secondWidth)
		{
			// When either width exceeds 1, the wider-than-1 segment becomes a rectangle; the other
			// keeps its own width, so it too is widened if it is over 1.
			if (firstWidth <= 1 && secondWidth <= 1)
			{
				return isTwoLineIntersect(firstStart, firstEnd, secondStart, secondEnd);
			}
			return firstWidth > 1 ? _isRectangleShapeIntersectsWithLines(CreateLineShape(firstStart, firstEnd, firstWidth), new List<IPoint>()
			{
				secondStart,
				secondEnd
			}, secondWidth) : _isRectangleShapeIntersectsWithLines(CreateLineShape(secondStart, secondEnd, secondWidth), new List<IPoint>()
			{
				firstStart,
				firstEnd
			}, firstWidth);
		}
		/// <summary>
		/// Euclidean distance between the two points.
		/// </summary>
		public static double _lineSpace(IPoint a, IPoint b)
		{
			double c = a.X;
			var d = a.Y;
			var e = b.X;
			var f = b.Y;
			return MathHelper.sqrt((c - e) * (c - e) + (d - f) * (d - f));
		}
		/// <summary>
		/// success is true only for the Success code; canRetry defaults to true.
		/// </summary>
		public static PositionLabelResult __getPositionlabelResult(GrapeCity.DataVisualization.Chart.PositionLabelResultCode code, bool canRetry = true)
		{
			return new PositionLabelResult()
			{
				success = code == GrapeCity.DataVisualization.Chart.PositionLabelResultCode.Success,
				resultCode = code,
				canRetry = canRetry
			};
		}
		/// <summary>
		/// Holds the rotation parameters so that its instance method can be passed to Map as a
		/// one-argument mapping function.
		/// </summary>
		private sealed class PointRotator
		{
			public double CenterX;
			public double CenterY;
			public double Angle;
			internal IPoint RotatePointAroundCenter(IPoint point)
			{
				return rotatePoint(point.X, point.Y, CenterX, CenterY, -Angle);
			}
		}
	}
}
