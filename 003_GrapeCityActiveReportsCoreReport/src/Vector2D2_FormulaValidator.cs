/*
 * Small 2D vector helper for geometry on chart points: length, scaling, dot and cross products, a
 * side-chosen companion vector, signed angles and extreme points along a direction, plus
 * conversion to IPoint. Most operations return new vectors, while subtract can write into a result
 * the caller supplies. The same file holds a string validator that accepts a formula only if
 * ExpressionSourceBuilder can build it.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
using grapecity.ec.viewmodel.i;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class Vector2D2
    {
		private double xValue;
		private double yValue;
		public double X {
			get {
				return this.xValue;
			}
			set {
				this.xValue = value;
			}
		}
		public double Y {
			get {
				return this.yValue;
			}
			set {
				this.yValue = value;
			}
		}
		public Vector2D2(double x = 0, double y = 0) {
			this.X = x;
			this.Y = y;
		}
		/// <summary>
		/// Scales to length scalar: (3,4).standard(10) divides 10 by the length 5 and returns
		/// (6,8). A zero vector divides by zero and gives NaN components.
		/// </summary>
		public Vector2D2 standard(double scalar = 1) {
			return this.scalar(scalar / this.moudule());
		}
		public double moudule() {
			return MathHelper.sqrt(this.X * this.X + this.Y * this.Y);
		}
		public double mouduleSquare() {
			return this.X * this.X + this.Y * this.Y;
		}
		/// <summary>
		/// Computes a minus b, e.g. (5,7) minus (2,3) gives (3,4). When res is passed it is
		/// overwritten and returned, so a caller can reuse one instance.
		/// </summary>
		public static Vector2D2 subtract(Vector2D2 a, Vector2D2 b, Vector2D2 res = null) {
			res = res != null ? res : new Vector2D2(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
			res.X = a.X - b.X;
			res.Y = a.Y - b.Y;
			return res;
		}
		public Vector2D2 scalar(double alpha) {
			return new Vector2D2(this.X * alpha, this.Y * alpha);
		}
		public Vector2D2 reverse() {
			return new Vector2D2(-this.X, -this.Y);
		}
		public IPoint point() {
			return new Point2D(this.X, this.Y);
		}
		public double Dot(Vector2D2 p) {
			return this.X * p.X + this.Y * p.Y;
		}
		/// <summary>
		/// Signed area of the parallelogram the two vectors span, e.g. (1,0) cross (0,1) is 1.
		/// getPerp and angle use its sign for turn direction.
		/// </summary>
		public double cross(Vector2D2 p) {
			return this.X * p.Y - this.Y * p.X;
		}
		/// <summary>
		/// Moves length units from startPoint along the direction of v; a zero v yields NaN
		/// coordinates.
		/// </summary>
		public static IPoint endPoint(IPoint startPoint, Vector2D2 v, double length) {
			var op = v.scalar(length / v.moudule());
			IPoint point = new Point2D(op.X + startPoint.X, op.Y + startPoint.Y);
			return point;
		}
		/// <summary>
		/// The result points from p1 to p2, the reverse order of subtract's a minus b.
		/// </summary>
		public static Vector2D2 pointSub(IPoint p1, IPoint p2) {
			return new Vector2D2(p2.X - p1.X, p2.Y - p1.Y);
		}
		public static Vector2D2 pointSubByVector(Vector2D2 p1, Vector2D2 p2) {
			return new Vector2D2(p2.X - p1.X, p2.Y - p1.Y);
		}
		/// <summary>
		/// Returns a vector built from ChartDataLoader.GetDoubleValue(0) when both components are
		/// zero or NaN. Otherwise a candidate is built from the components and flipped by the sign
		/// of v's cross product with it, so isClockWise chooses which side it lies on.
		/// </summary>
		public static Vector2D2 getPerp(Vector2D2 v, bool isClockWise = false) {
			Vector2D2 p = new Vector2D2(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
			bool xEmpty = v.X == ChartDataLoader.GetDoubleValue(0) || DoubleHelper.isNaN(v.X);
			bool yEmpty = v.Y == ChartDataLoader.GetDoubleValue(0) || DoubleHelper.isNaN(v.Y);
			if(xEmpty && yEmpty)
			{
				return p;
			}

			if(v.X == ChartDataLoader.GetDoubleValue(0))
			{
				p.X = ChartDataLoader.GetDoubleValue(1);
				p.Y = ChartDataLoader.GetDoubleValue(0);
			}
			else
			{
				p.Y = ChartDataLoader.GetDoubleValue(1);
				p.X = -v.Y / v.X;
			}
			var cross = v.cross(p);
			if((cross > ChartDataLoader.GetDoubleValue(0) && isClockWise) || (cross < ChartDataLoader.GetDoubleValue(0) && !isClockWise))
			{
				p = p.reverse();
			}
			return p;
		}
		public static Vector2D2 horizon() {
			return new Vector2D2(ChartDataLoader.GetDoubleValue(1), ChartDataLoader.GetDoubleValue(0));
		}
		public static Vector2D2 vertical() {
			return new Vector2D2(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(26));
		}
		/// <summary>
		/// Takes acos of the normalized dot product, which lies between 0 and PI. When v1.cross(v2)
		/// exceeds ChartDataLoader.GetDoubleValue(0), the result is replaced by TwoPi minus it, so
		/// it can cover a full turn. A zero-length input, or a cosine within the tolerance of 1 or
		/// -1, returns early without calling acos.
		/// </summary>
		public static double angle(Vector2D2 v1, Vector2D2 v2) {
			double res = default;
			var len1 = v1.moudule();
			if(len1 == ChartDataLoader.GetDoubleValue(0))
			{
				return ChartDataLoader.GetDoubleValue(0);
			}
			var len2 = v2.moudule();
			if(len2 == ChartDataLoader.GetDoubleValue(0))
			{
				return ChartDataLoader.GetDoubleValue(0);
			}
			var norm = v1.Dot(v2) / len1 / len2;
			if(MathHelper.abs(norm - ChartDataLoader.GetDoubleValue(1)) < ChartDataLoader.GetDoubleValue(96))
			{
				return ChartDataLoader.GetDoubleValue(0);
			}
			if(MathHelper.abs(norm + ChartDataLoader.GetDoubleValue(1)) < ChartDataLoader.GetDoubleValue(96))
			{
				return MathHelper.PI;
			}
			res = MathHelper.acos(norm);
			if(v1.cross(v2) > ChartDataLoader.GetDoubleValue(0))
			{
				res = MathHelpers.TwoPi - res;
			}
			return res;
		}
		/// <summary>
		/// Ranks points by their dot product with vector, not by distance. A point is taken only if
		/// it beats the running maximum, which starts at ChartDataLoader.GetDoubleValue(33), so an
		/// empty list or no winner returns the starting vector.
		/// </summary>
		public static Vector2D2 farthestPoint(List<IPoint> pointList, Vector2D2 vector) {
			double projlen = default;
			double max = ChartDataLoader.GetDoubleValue(33);
			Vector2D2 ver = new Vector2D2(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
			foreach (var item in pointList)
			{
				projlen = vector.Dot(new Vector2D2(item.X, item.Y));
				if (projlen > max)
				{
					max = projlen;
					ver.X = item.X;
					ver.Y = item.Y;
				}
			}
			return ver;
		}
		/// <summary>
		/// Mirror of farthestPoint: it takes the smallest dot product below the start value from
		/// ChartDataLoader.GetDoubleValue(39).
		/// </summary>
		public static Vector2D2 nearestPoint(List<IPoint> pointList, Vector2D2 vector) {
			double projlen = default;
			double max = ChartDataLoader.GetDoubleValue(39);
			Vector2D2 ver = new Vector2D2(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
			foreach (var item in pointList)
			{
				projlen = vector.Dot(new Vector2D2(item.X, item.Y));
				if (projlen < max)
				{
					max = projlen;
					ver.X = item.X;
					ver.Y = item.Y;
				}
			}
			return ver;
		}

	}

	internal class FormulaValidator : ValidatorBase<string>
    {
		public FormulaValidator(bool mustBeDefined = true) : base(mustBeDefined)
		{
		}

		/// <summary>
		/// Null passes without an error. Text the builder cannot turn into an expression is
		/// reported with Expecting_ExcelA1Finder, and null is returned. Otherwise the input comes
		/// back unchanged.
		/// </summary>
		public override string validate(string a, string b, object c)
		{
			if(a == null)
			{
				return null;
			}
			if(ExpressionSourceBuilder._defaultBuilder._build(a) == null)
			{
				this.ReportErrors(a, b, c, ErrorCode.Expecting_ExcelA1Finder);
				return null;
			}
			return a;
		}
	}
}
