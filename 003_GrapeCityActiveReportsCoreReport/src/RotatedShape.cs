/*
 * Models a rectangle given by its center, its size and a rotation angle. The four corners are
 * computed lazily through a matrix built from the center and the angle. They are recomputed
 * whenever the construction or a translation has marked them dirty. The static factories place the
 * rectangle so that a given line end point touches a chosen side. Near-zero sine or cosine cases
 * are snapped to fixed angles. Intersection uses a plain axis-aligned box test when both shapes
 * are nearly unrotated, and a polygon test otherwise.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class RotatedShape : ShapeBase, IRotatedRectShape, IShape, IInterfaceQuery, IValueEquatable<IShape>, ICloneable<IShape>
	{
		private readonly IPoint centerPoint;
		private readonly ISize regionSize;
		private readonly double rotation;
		/// <summary>
		/// Set by the constructor and _translate and cleared by UpdateCorners. Every corner
		/// accessor checks it, so corners are never read while stale.
		/// </summary>
		private bool isDirty;
		private IPoint leftTopPoint;
		private IPoint rightTopPoint;
		private IPoint leftBottomPoint;
		private IPoint rightBottomPoint;
		/// <summary>
		/// Holds the same four corner objects in ring order, ready to be used as a polygon.
		/// </summary>
		private List<IPoint> cornerPoints;
		/// <summary>
		/// Offsets the center from lineEndPoint by half the width along (cos, sin) plus half the
		/// height along a perpendicular. For example, with end point (0,0), size 40x10 and angle
		/// π/6, the edge point is (17.32, 10) and the center is (19.82, 5.67). For sin &gt; 0 the
		/// end point lies at local offset (-w/2, +h/2) from the center, and for sin ≤ 0 it lies at
		/// (-w/2, -h/2).
		/// </summary>
		public static RotatedShape _fromLeftConnectingPoint(IPoint lineEndPoint, ISize size, double angle)
		{
			double sin = MathHelper.sin(angle);
			// When |sin| is below the loaded threshold, the angle is forced to 0 and the end point
			// becomes the midpoint of the left edge.
			if (MathHelper.abs(sin) < ChartDataLoader.GetDoubleValue(52))
			{
				return new RotatedShape(lineEndPoint.X + size.width / 2, lineEndPoint.Y, size.width, size.height, 0);
			}
			double cos = MathHelper.cos(angle);
			// When |cos| is below the threshold, the center is shifted right by half the height.
			// The angle is π/2 for positive sin, otherwise π times the loaded value.
			if (MathHelper.abs(cos) < ChartDataLoader.GetDoubleValue(52))
			{
				if (sin > 0)
				{
					return new RotatedShape(lineEndPoint.X + size.height / 2, lineEndPoint.Y, size.width, size.height, MathHelper.PI * 0.5);
				}
				return new RotatedShape(lineEndPoint.X + size.height / 2, lineEndPoint.Y, size.width, size.height, MathHelper.PI * ChartDataLoader.GetDoubleValue(53));
			}
			if (sin > 0)
			{
				var edgePoint = new Point2D(lineEndPoint.X + size.width * 0.5 * cos, lineEndPoint.Y + size.width * 0.5 * sin);
				var centerOfShape = new Point2D(edgePoint.X + size.height * 0.5 * sin, edgePoint.Y - size.height * 0.5 * cos);
				return new RotatedShape(centerOfShape.X, centerOfShape.Y, size.width, size.height, angle);
			}
			else
			{
				var edgePoint = new Point2D(lineEndPoint.X + size.width * 0.5 * cos, lineEndPoint.Y + size.width * 0.5 * sin);
				var centerOfShape = new Point2D(edgePoint.X - size.height * 0.5 * sin, edgePoint.Y + size.height * 0.5 * cos);
				return new RotatedShape(centerOfShape.X, centerOfShape.Y, size.width, size.height, angle);
			}
		}
		/// <summary>
		/// Mirrors the left factory with the width offset reversed. For sin &gt; 0 the end point
		/// lies at local offset (+w/2, -h/2) from the center, and for sin ≤ 0 it lies at (+w/2,
		/// +h/2).
		/// </summary>
		public static RotatedShape _fromRightConnectingPoint(IPoint lineEndPoint, ISize size, double angle)
		{
			double sin = MathHelper.sin(angle);
			// For near-zero sin the shape is unrotated, with the end point at the midpoint of its
			// right edge.
			if (MathHelper.abs(sin) < ChartDataLoader.GetDoubleValue(52))
			{
				return new RotatedShape(lineEndPoint.X - size.width / 2, lineEndPoint.Y, size.width, size.height, 0);
			}
			double cos = MathHelper.cos(angle);
			if (MathHelper.abs(cos) < ChartDataLoader.GetDoubleValue(52))
			{
				if (sin > 0)
				{
					return new RotatedShape(lineEndPoint.X - size.height / 2, lineEndPoint.Y, size.width, size.height, MathHelper.PI * 0.5);
				}
				return new RotatedShape(lineEndPoint.X - size.height / 2, lineEndPoint.Y, size.width, size.height, MathHelper.PI * ChartDataLoader.GetDoubleValue(53));
			}
			if (sin > 0)
			{
				var edgePoint = new Point2D(lineEndPoint.X - size.width * 0.5 * cos, lineEndPoint.Y - size.width * 0.5 * sin);
				var centerOfShape = new Point2D(edgePoint.X - size.height * 0.5 * sin, edgePoint.Y + size.height * 0.5 * cos);
				return new RotatedShape(centerOfShape.X, centerOfShape.Y, size.width, size.height, angle);
			}
			else
			{
				var edgePoint = new Point2D(lineEndPoint.X - size.width * 0.5 * cos, lineEndPoint.Y - size.width * 0.5 * sin);
				var centerOfShape = new Point2D(edgePoint.X + size.height * 0.5 * sin, edgePoint.Y - size.height * 0.5 * cos);
				return new RotatedShape(centerOfShape.X, centerOfShape.Y, size.width, size.height, angle);
			}
		}
		/// <summary>
		/// For near-zero sin the end point is the midpoint of the top edge. For near-zero cos the
		/// center is moved down by half the width instead. Otherwise the end point lies at local
		/// offset (-w/2, -h/2) when sin &gt; 0 and at (+w/2, -h/2) when sin ≤ 0.
		/// </summary>
		public static RotatedShape _fromTopConnectingPoint(IPoint lineEndPoint, ISize size, double angle)
		{
			var sin = MathHelper.sin(angle);
			if (MathHelper.abs(sin) < ChartDataLoader.GetDoubleValue(52))
			{
				return new RotatedShape(lineEndPoint.X, lineEndPoint.Y + size.height / 2, size.width, size.height, 0);
			}
			var cos = MathHelper.cos(angle);
			if (MathHelper.abs(cos) < ChartDataLoader.GetDoubleValue(52))
			{
				if (sin > 0)
				{
					return new RotatedShape(lineEndPoint.X, lineEndPoint.Y + size.width / 2, size.width, size.height, MathHelper.PI * 0.5);
				}
				return new RotatedShape(lineEndPoint.X, lineEndPoint.Y + size.width / 2, size.width, size.height, MathHelper.PI * ChartDataLoader.GetDoubleValue(53));
			}
			if (sin > 0)
			{
				var edgePoint = new Point2D(lineEndPoint.X + size.width * 0.5 * cos, lineEndPoint.Y + size.width * 0.5 * sin);
				var centerOfShape = new Point2D(edgePoint.X - size.height * 0.5 * sin, edgePoint.Y + size.height * 0.5 * cos);
				return new RotatedShape(centerOfShape.X, centerOfShape.Y, size.width, size.height, angle);
			}
			else
			{
				var edgePoint = new Point2D(lineEndPoint.X - size.width * 0.5 * cos, lineEndPoint.Y - size.width * 0.5 * sin);
				var centerOfShape = new Point2D(edgePoint.X - size.height * 0.5 * sin, edgePoint.Y + size.height * 0.5 * cos);
				return new RotatedShape(centerOfShape.X, centerOfShape.Y, size.width, size.height, angle);
			}
		}
		/// <summary>
		/// For near-zero sin the end point is the midpoint of the bottom edge. For near-zero cos
		/// the center is moved up by half the width. Otherwise the end point lies at local offset
		/// (+w/2, +h/2) when sin &gt; 0 and at (-w/2, +h/2) when sin ≤ 0.
		/// </summary>
		public static RotatedShape _fromBottomConnectingPoint(IPoint lineEndPoint, ISize size, double angle)
		{
			var sin = MathHelper.sin(angle);
			if (MathHelper.abs(sin) < ChartDataLoader.GetDoubleValue(52))
			{
				return new RotatedShape(lineEndPoint.X, lineEndPoint.Y - size.height / 2, size.width, size.height, 0);
			}
			double cos = MathHelper.cos(angle);
			if (MathHelper.abs(cos) < ChartDataLoader.GetDoubleValue(52))
			{
				if (sin > 0)
				{
					return new RotatedShape(lineEndPoint.X, lineEndPoint.Y - size.width / 2, size.width, size.height, MathHelper.PI * 0.5);
				}
				return new RotatedShape(lineEndPoint.X, lineEndPoint.Y - size.width / 2, size.width, size.height, MathHelper.PI * ChartDataLoader.GetDoubleValue(53));
			}
			if (sin > 0)
			{
				var edgePoint = new Point2D(lineEndPoint.X - size.width * 0.5 * cos, lineEndPoint.Y - size.width * 0.5 * sin);
				var centerOfShape = new Point2D(edgePoint.X + size.height * 0.5 * sin, edgePoint.Y - size.height * 0.5 * cos);
				return new RotatedShape(centerOfShape.X, centerOfShape.Y, size.width, size.height, angle);
			}
			else
			{
				var edgePoint = new Point2D(lineEndPoint.X + size.width * 0.5 * cos, lineEndPoint.Y + size.width * 0.5 * sin);
				var centerOfShape = new Point2D(edgePoint.X + size.height * 0.5 * sin, edgePoint.Y - size.height * 0.5 * cos);
				return new RotatedShape(centerOfShape.X, centerOfShape.Y, size.width, size.height, angle);
			}
		}
		public IPoint center
		{
			get
			{
				return centerPoint;
			}
		}
		public ISize Size
		{
			get
			{
				return regionSize;
			}
		}
		public double angle
		{
			get
			{
				return rotation;
			}
		}
		/// <summary>
		/// Each corner accessor refreshes all four corners on first use after a change, so reading
		/// any one of them brings the rest up to date.
		/// </summary>
		public IPoint leftTop
		{
			get
			{
				if (isDirty)
				{
					UpdateCorners();
				}
				return leftTopPoint;
			}
		}
		public IPoint rightTop
		{
			get
			{
				if (isDirty)
				{
					UpdateCorners();
				}
				return rightTopPoint;
			}
		}
		public IPoint leftBottom
		{
			get
			{
				if (isDirty)
				{
					UpdateCorners();
				}
				return leftBottomPoint;
			}
		}
		public IPoint rightBottom
		{
			get
			{
				if (isDirty)
				{
					UpdateCorners();
				}
				return rightBottomPoint;
			}
		}
		public List<IPoint> points
		{
			get
			{
				if (isDirty)
				{
					UpdateCorners();
				}
				return cornerPoints;
			}
		}
		/// <summary>
		/// Takes the minimum and maximum of the corner coordinates to form the axis-aligned box
		/// enclosing the rotated rectangle. Reading points first brings the corners up to date.
		/// </summary>
		public IRectangle getBoundRectangle()
		{
			var xValues = new List<double>();
			var yValues = new List<double>();
			ArrayExtensions.forEach<IPoint>(points, point =>
			{
				ArrayExtensions.Push(xValues, new double[] { point.X });
				ArrayExtensions.Push(yValues, new double[] { point.Y });
			});
			var minX = MathHelper.min(ArrayExtensions.toArray<double>(xValues));
			var minY = MathHelper.min(ArrayExtensions.toArray<double>(yValues));
			return new Rectangle(minX, minY, MathHelper.max(ArrayExtensions.toArray<double>(xValues)) - minX, MathHelper.max(ArrayExtensions.toArray<double>(yValues)) - minY);
		}
		/// <summary>
		/// Corners are not computed here; isDirty defers that work until a corner or the point list
		/// is first read.
		/// </summary>
		public RotatedShape(double x, double y, double width, double height, double angle = 0)
		{
			isDirty = true;
			centerPoint = new Point2D(x, y);
			regionSize = new RegionSize(width, height);
			rotation = angle;
		}
		/// <summary>
		/// Builds a polygon from the corners in ring order and delegates the test to it.
		/// </summary>
		public override bool _contains(IPoint point)
		{
			return new PolygonShape2(new List<IPoint>()
			{
				leftTop, rightTop, rightBottom, leftBottom
			})._contains(point);
		}
		/// <summary>
		/// Any shape that is not a RotatedShape is reported as not intersecting.
		/// </summary>
		public override bool _intersectsWith(IShape canvasShape)
		{
			if ((canvasShape as RotatedShape) != null)
			{
				var other = canvasShape as RotatedShape;
				// When both angles are below the threshold, each shape is treated as an unrotated
				// box built from its center and size. This skips the corner computation entirely.
				if (MathHelper.abs(angle) < ChartDataLoader.GetDoubleValue(52) && MathHelper.abs(other.angle) < ChartDataLoader.GetDoubleValue(52))
				{
					IRectangle ownBounds = new Rectangle(center.X - Size.width / 2, center.Y - Size.height / 2, Size.width, Size.height);
					IRectangle otherBounds = new Rectangle(other.center.X - other.Size.width / 2, other.center.Y - other.Size.height / 2, other.Size.width, other.Size.height);
					return ownBounds.intersectsWith(otherBounds);
				}
				var ownPolygon = new PolygonShape2(new List<IPoint>()
				{
					leftTop, rightTop, rightBottom, leftBottom
				});
				var otherPolygon = new PolygonShape2(new List<IPoint>()
				{
					other.leftTop, other.rightTop, other.rightBottom, other.leftBottom
				});
				return GeometryUtils._whetherIntersect(ownPolygon, otherPolygon);
			}
			return false;
		}
		/// <summary>
		/// Moves the center object in place and marks the corners dirty, so the next corner read
		/// reflects the new position.
		/// </summary>
		public void _translate(double deltaX, double deltaY)
		{
			OffsetPoint(centerPoint, deltaX, deltaY);
			isDirty = true;
		}
		private void OffsetPoint(IPoint location, double deltaX, double deltaY)
		{
			location.X += deltaX;
			location.Y += deltaY;
		}
		private void UpdateCorners()
		{
			// The matrix starts as a pure translation to the center and is then rotated by the
			// angle. Transforming the half-extent offsets (±w/2, ±h/2) therefore yields the
			// corners around the center.
			Matrix matrix = null;
			if (isDirty)
			{
				// The flag is cleared before the corners are rebuilt, so repeated accessor calls
				// do not recompute them.
				isDirty = false;
				matrix = new Matrix(new List<double>
				{
					1, 0, 0, 1, center.X, center.Y
				});
				matrix.rotate(angle, null);
				leftTopPoint = matrix.transformPoint(-Size.width / 2, -Size.height / 2, null);
				rightTopPoint = matrix.transformPoint(Size.width / 2, -Size.height / 2, null);
				rightBottomPoint = matrix.transformPoint(Size.width / 2, Size.height / 2, null);
				leftBottomPoint = matrix.transformPoint(-Size.width / 2, Size.height / 2, null);
				cornerPoints = new List<IPoint>()
				{
					leftTopPoint, rightTopPoint, rightBottomPoint, leftBottomPoint
				};
			}
		}
		public override string ShapeKind
		{
			get
			{
				return "rectangle";
			}
		}
		public override IInterfaceQuery queryInterface(string id)
		{
			if (id == "cdr")
			{
				return this;
			}
			return base.queryInterface(id);
		}
		/// <summary>
		/// Two shapes are equal when their centers and sizes match and their angles compare exactly
		/// equal as doubles. A different shape type is never equal.
		/// </summary>
		public override bool equalsWith(IShape shape)
		{
			if (shape == null)
			{
				return false;
			}
			else
			{
				if ((object)this == (shape as object))
				{
					return true;
				}
				else
				{
					if ((shape as RotatedShape) != null)
					{
						var other = shape as RotatedShape;
						return other.center.equalsWith(center) && other.Size.equalsWith(Size) && other.angle == angle;
					}
					else
						return false;
				}
			}
		}
		/// <summary>
		/// The clone gets its own center point object from the constructor, so translating the
		/// clone leaves this shape unmoved.
		/// </summary>
		public override IShape clone()
		{
			return new RotatedShape(center.X, center.Y, Size.width, Size.height, angle);
		}
	}
}
