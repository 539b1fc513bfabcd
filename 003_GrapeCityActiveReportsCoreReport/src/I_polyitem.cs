/*
 * Two point-list shapes used for chart legend hit testing: a closed polygon, and an open polyline
 * with an optional stroke width. Both override ShapeBase members to test whether a point lies
 * inside, test intersection with another shape, compare by value and clone themselves. Each class
 * reports its own shape kind and answers interface queries for its own names before deferring to
 * the base. The polygon uses ray casting for containment and separating-axis projection for
 * intersection. The polyline treats each consecutive pair of points as a segment and tests the
 * segments in turn. Intersection is tested only against a shape of the same class, and any other
 * shape yields false.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
using System;
using System.Linq;


namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PolygonShape2 : ShapeBase, IPolylineShape, IShape, IInterfaceQuery, IValueEquatable<IShape>, ICloneable<IShape>
	{
		/// <summary>
		/// Stored exactly as passed in, and the points property returns this same list, so a caller
		/// that edits the list also changes the shape.
		/// </summary>
		private readonly List<IPoint> _points;

		public List<IPoint> points
		{
			get
			{
				return _points;
			}
		}

		public PolygonShape2(List<IPoint> points)
		{
			_points = points;
		}

		public override bool _contains(IPoint point)
		{
			double minX = default(double), maxX = default(double);
			double minY = default(double), maxY = default(double);

			var pointList = points;

			// bounding box check
			foreach (IPoint _point in points)
			{
				minX = _point.X < minX ? _point.X : minX;
				maxX = _point.X > maxX ? _point.X : maxX;
				minY = _point.Y < minY ? _point.Y : minY;
				maxY = _point.Y > maxY ? _point.Y : maxY;
			}
			if (point.X < minX || point.X > maxX || point.Y < minY || point.Y > maxY)
				return false;

			// Ray-casting algorithm

			bool inside = false;

			// Ray casting counts the edges that cross a horizontal ray running right from the
			// point, and each crossing flips the result; j trails i so the last-to-first closing
			// edge is included. For the square (0,0),(2,0),(2,2),(0,2) and the point (1,1), only
			// the edge at x=2 crosses to the right, so there is one flip and the point is inside.
			for (int i = 0, j = pointList.Count - 1; i < pointList.Count; j = i++)
			{
				// The first test requires the edge's endpoints to lie on opposite sides of the
				// point's Y, which also keeps the divisor below from being zero; the second test
				// requires the crossing's X to lie right of the point.
				if (pointList[i].Y > point.Y != pointList[j].Y > point.Y
					&& point.X < (pointList[j].X - pointList[i].X) * (point.Y - pointList[i].Y) / (pointList[j].Y - pointList[i].Y) + pointList[i].X)
				{
					inside = !inside;
				}
			}

			return inside;
		}

		/// <summary>
		/// Each edge of both polygons supplies a candidate axis; if the two projection intervals
		/// fail to overlap on any axis, the polygons are separated and false is returned at once,
		/// and otherwise true.
		/// </summary>
		public override bool _intersectsWith(IShape anotherShape)
		{
			if (anotherShape is PolygonShape2)
			{
				IPoint currentPoint, nextPoint;

				var shapeList = new List<PolygonShape2> { this, anotherShape as PolygonShape2 };

				foreach (var member in shapeList)
				{
					var pointList = member.points;

					for (var i = 0; i < pointList.Count; i++)
					{
						currentPoint = pointList[i];
						nextPoint = pointList[(i + 1) % pointList.Count];

						// For the edge (dx, dy) from the current point to the next, the projection
						// below takes the dot product with (dy, -dx), which is perpendicular to
						// the edge.
						double normalVectorX = currentPoint.X - nextPoint.X;
						double normalVectorY = nextPoint.Y - currentPoint.Y;

						double? polygonMinProjection = null, polygonMaxProjection = null;
						foreach (var point in points) /// project first polygon to axis
						{
							double currentScalarProjection = normalVectorY * point.X + normalVectorX * point.Y;

							if (!polygonMinProjection.HasValue || currentScalarProjection < polygonMinProjection.Value)
							{
								polygonMinProjection = currentScalarProjection;
							}

							if (!polygonMaxProjection.HasValue || currentScalarProjection > polygonMaxProjection.Value)
							{
								polygonMaxProjection = currentScalarProjection;
							}
						}

						double? anotherPolygonMinProjection = null, anotherPolygonMaxProjection = null;
						foreach (var point in (anotherShape as PolygonShape2).points) /// project another polygon to axis
						{
							double currentScalarProjection = normalVectorY * point.X + normalVectorX * point.Y;

							if (!anotherPolygonMinProjection.HasValue || currentScalarProjection < anotherPolygonMinProjection.Value)
							{
								anotherPolygonMinProjection = currentScalarProjection;
							}

							if (!anotherPolygonMaxProjection.HasValue || currentScalarProjection > anotherPolygonMaxProjection.Value)
							{
								anotherPolygonMaxProjection = currentScalarProjection;
							}
						}

						// intersection tenst
						var isCurrentPolygonsIntersected = !((polygonMaxProjection ?? double.MinValue) < (anotherPolygonMinProjection ?? double.MinValue));
						// Overlap needs both tests to pass; because the comparisons are strict,
						// intervals that only touch count as intersecting.
						var isAnotherPolygonsIntersected = !((anotherPolygonMaxProjection ?? double.MinValue) < (polygonMinProjection ?? double.MinValue));

						if (isCurrentPolygonsIntersected && isAnotherPolygonsIntersected)
						{
							continue;
						}

						return false;
					}
				}

				return true;
			}

			return false;
		}

		#region IShape

		public override string ShapeKind => IShapeType.polygon;

		public override IInterfaceQuery queryInterface(string name)
		{
			if (name == IInterfaceName.polygonShape)
			{
				return this;
			}
			return base.queryInterface(name);
		}

		public override bool equalsWith(IShape _a)
		{
			if (_a == null)
			{
				return false;
			}
			if (this == _a)
			{
				return true;
			}
			if (_a is PolygonShape2)
			{
				var a = _a as PolygonShape2;
				return PointComparers._pointArrayEqualityComparer._equalsWith(a.points, points);
			}
			else
			{
				return false;
			}
		}

		public override IShape clone()
		{
			// The copy gets a new list filled with each point's clone() result.
			return new PolygonShape2(points.Select(_ => _.clone()).ToList());
		}

		#endregion
	}

	internal class PolylineShape : ShapeBase, IPolygonShape, IShape, IInterfaceQuery, IValueEquatable<IShape>, ICloneable<IShape>, IShapePoints
	{
		private readonly List<IPoint> _points;

		/// <summary>
		/// Set only through SetStrokeWidth, which validates it; null means no width was given.
		/// </summary>
		private double? _width;

		[Obsolete("The \"IPolylineShape.width\" has been deprecated; please use \"strokeWidth\" instead.")]
		public double? width
		{
			get { return strokeWidth; }
		}

		public double? strokeWidth
		{
			get { return _width; }
		}

		public List<IPoint> _getPoints()
		{
			return _points;
		}

		public PolylineShape(List<IPoint> points, double? strokeWidth)
		{
			_points = ArrayExtensions.slice(points);
			SetStrokeWidth(strokeWidth);
		}

		public List<IPoint> points
		{
			get
			{
				// Builds a new list of point clones on each read, so adding or removing items in
				// the result never changes the shape's own list.
				return _points.Select(_ => _.clone()).ToList();
			}
		}

		public override bool _containsInStroke(IPoint point)
		{
			// A polyline with fewer than two points has no segments, so the result is false.
			for (var i = 0; i < _points.Count - 1; i++)
			{
				if (PolygonHelper.TriangleMinDistance(_points[i].X, _points[i].Y, _points[i + 1].X, _points[i + 1].Y, point.X, point.Y)
					< GeometryUtils._getAppropriateHitestPaddingBy(strokeWidth))
				{
					return true;
				}
			}
			return false;
		}

		public override bool _contains(IPoint point)
		{
			for (var i = 0; i < _points.Count - 1; i++)
			{
				var p = _points[i]; // start
				var l = _points[i + 1];// end

				double slopeP = (p.Y - point.Y) / (p.X - point.X);
				double slopeL = (l.Y - point.Y) / (l.X - point.X);

				var slopeDiff = slopeP - slopeL;

				// A point matches a segment when it lies within the segment's bounding box and the
				// slopes from it to the two ends differ by less than 0.02. For segment (0,0)-(4,4)
				// and point (2,2), both slopes are 1, the difference is 0, and the result is true.
				// The negated comparisons also reject a NaN difference.
				if (point.X < Math.Min(p.X, l.X) || point.X > Math.Max(p.X, l.X)
					|| point.Y < Math.Min(p.Y, l.Y) || point.Y > Math.Max(p.Y, l.Y)
					|| !(slopeDiff > -0.02) || !(slopeDiff < 0.02))
				{
					continue;
				}
				else
				{
					return true;
				}
			}
			return false;
		}

		public override bool _intersectsWith(IShape anotherShape)
		{
			if (anotherShape is PolylineShape)
			{
				IPoint l;
				for (var i = 0; i < _points.Count - 1; i++)
				{
					var p = _points[i];
					l = _points[i + 1];

					// Every segment of this polyline is tested against every segment of the other,
					// so the cost grows with the product of their segment counts.
					for (var j = 0; j < (anotherShape as PolylineShape)._points.Count - 1; j++)
					{
						var p1 = (anotherShape as PolylineShape)._points[j];
						var l1 = (anotherShape as PolylineShape)._points[j + 1];

						if (GeometryUtil._isCross(p, l, p1, l1))
						{
							return true;
						}
					}
				}
			}
			return false;

		}

		#region IShape

		public override string ShapeKind => IShapeType.polyline;

		public override IInterfaceQuery queryInterface(string name)
		{
			if (name == IInterfaceName.polylineShape || name == IInterfaceName.strokableShape)
			{
				return this;
			}
			return base.queryInterface(name);
		}

		public override bool equalsWith(IShape _a)
		{
			if (_a == null)
			{
				return false;
			}
			if (this == _a)
			{
				return true;
			}
			if (_a is PolylineShape)
			{
				var a = _a as PolylineShape;
				// Two null widths compare as equal here, so shapes without widths can still be
				// equal when their points match.
				return strokeWidth == a.strokeWidth
					&& PointComparers._pointArrayEqualityComparer._equalsWith((a as PolylineShape)._points, _points);
			}
			else
			{
				return false;
			}

		}

		public override IShape clone()
		{
			return new PolylineShape(_points.Select(_ => _.clone()).ToList(), strokeWidth);
		}

		#endregion

		private void SetStrokeWidth(double? strokeWidth)
		{
			// The negated comparison rejects NaN as well as negative values, while null is allowed
			// through.
			if (strokeWidth.HasValue && !(strokeWidth.Value >= 0))
			{
				throw new ChartTypeException(ErrorCode.InvalidStrokeWidth, new object[] { strokeWidth });
			}
			_width = strokeWidth;
		}
	}
}
