/*
 * Describes a ring slice lying between innerRadius and radius, starting at startAngle and spanning
 * sweepAngle. A point is inside when its distance from the centre is within the radii and its
 * angle is within the sweep. Intersection works with the point lists of PolygonShape2 and
 * RotatedShape. It tests each polygon edge for a vertex inside the sector, a crossing of either
 * arc and a crossing of either straight side. Failing that, it checks whether the polygon
 * surrounds the whole sector.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	//定义一个圆弧
	internal class SectorShape : ShapeBase, ISectorShape, IShape
	{
		//圆弧圆心
		private IPoint _center;
		public IPoint center
		{
			get
			{ return _center; }
		}
		//旋转圆弧
		public void _rotate(double rotateAngle, IPoint rotateCenter = null)
		{
			// Only startAngle and the centre change: the same rotateAngle is added to startAngle
			// and used to rotate the centre about rotateCenter, while the radii and sweep stay as
			// they were.
			Matrix m = new Matrix();
			_startAngle += rotateAngle;
			m.rotate(rotateAngle, rotateCenter);
			_center = PointTransforms._transformPoint(m, _center, null);
		}
		private double _radius;
		//圆弧半径1
		public double radius
		{
			get
			{ return _radius; }
		}
		private double _innerRadius;

		//圆弧半径2
		public double innerRadius
		{
			get
			{ return _innerRadius; }
		}
		private double _startAngle;

		//起始弧度
		public double startAngle { get { return _startAngle; } }
		private double _sweepAngle;

		//圆弧大小
		public double sweepAngle
		{
			get
			{ return _sweepAngle; }
		}
		//圆弧构造函数
		public SectorShape(IPoint center, double radius, double innerRadius, double startAngle, double sweepAngle)
		{
			// Angles go through MathHelper.cos and sin and are compared with MathHelpers.TwoPi, so
			// they are radians.
			_center = center;
			_radius = radius;
			_innerRadius = innerRadius;
			_startAngle = startAngle;
			_sweepAngle = sweepAngle;
		}
		//判断一个点是否在圆弧内
		public override bool _contains(IPoint point)
		{
			//在圆弧的弧度内
			return IsInSector(point);
		}
		//判断2个图形是否相交
		public override bool _intersectsWith(IShape other)
		{
			// Only PolygonShape2 and RotatedShape supply points; any other shape, or one with no
			// points, gives false.
			List<IPoint> otherPoints = new List<IPoint>();
			if (other is PolygonShape2)
				otherPoints = (other as PolygonShape2).points;
			else if (other is RotatedShape)
				otherPoints = (other as RotatedShape).points;
			if (otherPoints.Count == 0)
				return false;
			// start and end lie on the start side at the outer and inner radius; innerStart and
			// innerEnd lie on the closing side at the inner and outer radius.
			IPoint start = new Point2D(center.X + MathHelper.cos(startAngle) * radius, center.Y + MathHelper.sin(startAngle) * radius);
			IPoint end = new Point2D(center.X + MathHelper.cos(startAngle) * innerRadius, center.Y + MathHelper.sin(startAngle) * innerRadius);
			IPoint innerStart = new Point2D(center.X + MathHelper.cos(startAngle + sweepAngle) * innerRadius, center.Y + MathHelper.sin(startAngle + sweepAngle) * innerRadius);
			IPoint innerEnd = new Point2D(center.X + MathHelper.cos(startAngle + sweepAngle) * radius, center.Y + MathHelper.sin(startAngle + sweepAngle) * radius);
			int index = 0;
			// close tracks whether the polygon could still contain the whole sector; a shape of
			// two points or fewer cannot.
			bool close = otherPoints.Count > 2;
			double angle = 0;
			for (; index < otherPoints.Count; ++index)
			{
				IPoint pt1 = otherPoints[index];
				IPoint pt2 = otherPoints[(index + 1) % otherPoints.Count];
				//图形顶点在圆弧内
				if (IsInSector(pt1) || IsInSector(pt2)
				//与圆弧边相交
				|| IntersectsCircle(radius, pt1, pt2)
				|| IntersectsCircle(innerRadius, pt1, pt2)
			   //与圆弧起始和终止边相交
			   || GeometryUtils.segmentsIntersect(start, end, pt2, pt1)
				|| GeometryUtils.segmentsIntersect(innerEnd, innerStart, pt2, pt1))
				{
					return true;
				}
				//判断是否包含在圆弧内
				if (close)
				{
					//是否所有的顶点在圆弧2个边内
					close = (GeometryUtils.segmentsIntersect(center, start, pt1, pt2) || GeometryUtils.segmentsIntersect(center, innerEnd, pt1, pt2)) == false;
					if (close)
					{
						//计算所有顶点的和
						var a1 = Vector2D.pointSub(center, pt1);
						var a2 = Vector2D.pointSub(center, pt2);
						angle += MathHelper.acos(a1.dot(a2) / (a1.moudule() * a2.moudule()));
					}
				}
			}
			//小于2PI即不包含在圆弧内
			if (MathHelpers.TwoPi - angle > 0.00000001)
				close = false;
			// The angles reach 2π only when the polygon surrounds the centre. A square with
			// corners at ±10 around a sector of radius 5 has no hits, and its four edges subtend
			// π/2 each, summing to 2π, so it contains the sector.
			return close;
		}
		//判断一个点是否在扇形里面
		private bool IsInSector(IPoint point)
		{
			// The distance bounds are inclusive: a point exactly on either radius counts as inside
			// when its angle is within the sweep.
			double dis = GeometryUtils.DisPointToPoint(center, point);
			if (dis > radius || dis < innerRadius)
				return false;
			var angle = GeometryUtils.sweep(center, point);
			return !(IsAngleInSweep(startAngle, sweepAngle, angle) == false);
		}

		//线段是否与圆弧相交的判断
		private bool IntersectsCircle(double radius, IPoint p1, IPoint p2)
		{
			var angle = this.startAngle; //圆弧起始角度
			var center = this.center; //圆弧中心原点

			var x1 = p1.X; //线段起始点
			var y1 = p1.Y;
			var x2 = p2.X; ////线段结束点
			var y2 = p2.Y;

			var x0 = center.X;
			var y0 = center.Y; //圆心 

			var p0 = new Vector2D(x0 - x1, y0 - y1); //p0表示起始点指向圆心的向量  
												////---------------边上是否有与圆相交的点--------------
			var v = new Vector2D(x2 - x1, y2 - y1).normal(); //单位法向量
			var center1 = v.scalar(p0.dot(v));
			var point = new Point2D(center1.x + x1, center1.y + y1); //垂直点
			var d = GeometryUtils.DisPointToPoint(point, center); //圆心到线段所在直线的垂直距离
			var sweepAngle = this.sweepAngle;
			if (d > radius) //大于半径说明不相交
				return false;
			// Half-chord length: a radius of 5 and a distance of 3 give 4, so the two candidates
			// lie 4 either side of the foot point.
			var dis = MathHelper.sqrt(radius * radius - d * d);
			var intersectPoint = GeometryUtils.endPoint(point, v, dis); //相交点

			var checkPoint = intersectPoint;
			// A candidate counts only when it lies inside the edge's bounding box and within the
			// sweep.
			if (checkPoint.X >= MathHelper.smaller(x1, x2) && checkPoint.X <= MathHelper.larger(x1, x2) && checkPoint.Y >= MathHelper.smaller(y1, y2) && checkPoint.Y <= MathHelper.larger(y1, y2))
			{
				if (IsAngleInSweep(angle, sweepAngle, GeometryUtils.sweep(this.center, checkPoint)))
					return true;
			}
			var intersectPoint2 = GeometryUtils.endPoint(point, v, -dis); //相交点
			checkPoint = intersectPoint2;
			if (checkPoint.X >= MathHelper.smaller(x1, x2) && checkPoint.X <= MathHelper.larger(x1, x2) && checkPoint.Y >= MathHelper.smaller(y1, y2) && checkPoint.Y <= MathHelper.larger(y1, y2))
			{
				var angle1 = GeometryUtils.sweep(this.center, checkPoint);
				if (IsAngleInSweep(angle, sweepAngle, angle1))
					return true;
			}
			return false;
		}

		//角度是否在圆弧的角度范围内
		private bool IsAngleInSweep(double startAngle, double sweepAngle, double angle)
		{
			// startAngle is brought into [0, 2π), and a sweep of 2π or more covers every angle.
			// Past 2π the range wraps: a start of 3π/2 with a sweep of π accepts angles from 3π/2
			// upward, or up to π/2.
			if ((startAngle %= MathHelpers.TwoPi) < 0) startAngle += MathHelpers.TwoPi;
			angle %= MathHelpers.TwoPi;
			if (sweepAngle >= MathHelpers.TwoPi)
				return true;
			var endAngle = startAngle + sweepAngle; //结束角度
			if (endAngle > MathHelpers.TwoPi)
			{
				if (angle >= startAngle)
					return true;
				return (angle <= (endAngle - MathHelpers.TwoPi));
			}
			if (angle >= startAngle)
				return (angle <= endAngle);
			return false;
		}
		public override string ShapeKind
		{
			get
			{ return TextResources.DecodeText("/VVWdwsGwsb", 128); }
		}
		public override IInterfaceQuery queryInterface(string idf)
		{
			if (idf == TextResources.DecodeText("/VVWdwsGwsb", 127))
				return this;
			return base.queryInterface(idf);
		}
		/// <summary>
		/// Identity short-cut first. Otherwise another SectorShape is equal only when the centres
		/// match by equalsWith and the radii and angles are exactly equal.
		/// </summary>
		public override bool equalsWith(IShape other)
		{
			if (other == null)
			{
				return false;
			}
			if (this == other)
			{
				return true;
			}
			if (other is SectorShape)
			{
				var otherSector = other as SectorShape;
				if (otherSector.center.equalsWith(center)
                    && otherSector.radius == radius
					&& otherSector.innerRadius == innerRadius
					&& otherSector.startAngle == startAngle
					&& otherSector.sweepAngle == sweepAngle
					)
					return true;
			}
			return false;
		}
		/// <summary>
		/// The copy is built from the current values, so a rotated sector clones in its rotated
		/// state.
		/// </summary>
		public override IShape clone()
		{
			return new SectorShape(center, radius, innerRadius, startAngle, sweepAngle);
		}
	}
}
