/*
 * Computes an axis-aligned bounding rectangle for a path by walking its commands in order and
 * tracking the current point and the start of the current subpath. Move and line points widen the
 * box directly. Cubic and quadratic curves add the extrema found from the roots of their
 * derivatives. Arcs add their transformed endpoints and any axis-extreme points they sweep
 * through. The two public builders differ only in how they get the matrix for an arc: the first
 * takes it from a caller-supplied list, and the second builds it from the arc's radii, rotation
 * and centre.
 */
using System;
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
/// <summary>
/// Stateless apart from a tolerance read at construction, so one instance can be shared through the
/// static default field.
/// </summary>
internal class PathBoundRectangleBuilder : IPathBoundsBuilder
{
	/// <param name="bezierRoots">Used to store bezier roots for every bound rectangle build instead of creation array at every iteration.</param>
	private static readonly List<double> bezierRoots = new List<double>();
	/// <param name="bezierRootsOtherCoords">\brief Additional value used to store bezier roots</param>
	private static readonly List<double> bezierRootsOtherCoords = new List<double>();
	/// <summary>
	/// Half-width of the open interval around zero that isZeroDouble treats as zero.
	/// </summary>
	private readonly double _zeroDoubleTolerance;
	/// <summary>
	/// Shared default instance exposed through the IPathBoundsBuilder interface.
	/// </summary>
	public static readonly IPathBoundsBuilder _defaultPathBoundRectangleBuilder = new PathBoundRectangleBuilder();
	public PathBoundRectangleBuilder()
	{
		this._zeroDoubleTolerance = ChartDataLoader.GetDoubleValue(67);
	}
	/// <summary>
	/// Arcs take their matrix from the matrices list, one per arc command in path order, so the
	/// list must line up with the arc commands. The result is null when no command contributes a
	/// point, for example for an empty path or one that only closes subpaths.
	/// </summary>
	public IRectangle _buildPathBoundRectangleByMatrix(IPath path, List<IMatrix> matrices)
	{
		// Starts null so the first contributing command creates the rectangle instead of unioning
		// with an empty one.
		IRectangle pathBounds = null;
		double left = 0;
		double top = 0;
		double currentRelX = 0;
		double currentRelY = 0;
		double currentX = 0;
		double currentY = 0;
		// currentRelX/Y is the pen position used as the start of each curve; currentX/Y is set
		// only by a move and restores the pen when a subpath closes.
		foreach (IPathCommand command in path.commands)
        {
			if ((int)command.CommandType == 0)
			{
				// M
				var c = command as IMoveCommand;
				currentRelX = currentX = c.X;
				currentRelY = currentY = c.Y;

				pathBounds = this.expandPathBounds(pathBounds, c.X, c.Y);
			}
			else if ((int)command.CommandType == 1)
			{
				// L
				var c = command as ILineCommand;
				currentRelX = c.X;
				currentRelY = c.Y;

				pathBounds = this.expandPathBounds(pathBounds, c.X, c.Y);
			}
			else if ((int)command.CommandType == 2)
			{
				// C
				var c = command as ICurveCommand;

				double x1 = c.ControlPoint1X;
				double y1 = c.ControlPoint1Y;
				double x2 = c.ControlPoint2X;
				double y2 = c.ControlPoint2Y;
				double x = c.X;
				double y = c.Y;

				// Get bezier boundary for x and y coordinates separately.
				double minX = ChartDataLoader.GetDoubleValue(6);
				double maxX = ChartDataLoader.GetDoubleValue(5);
				// The extrema of a cubic lie where its derivative is zero, so each in-range root t
				// is evaluated and folded into the min/max seeds.
				double bezierRootsCountX = this.getBezierRoots(currentRelX, x1, x2, x, bezierRoots);
				for (int j = 0; j < bezierRootsCountX; ++j)
				{
					double currentBezierPointX = this.getBezierPointValue(currentRelX, x1, x2, x, ArrayExtensions.Get<double>(bezierRoots, j));

					minX = Math.Min(currentBezierPointX, minX);
					maxX = Math.Max(currentBezierPointX, maxX);
				}

				double minY = ChartDataLoader.GetDoubleValue(6);
				double maxY = ChartDataLoader.GetDoubleValue(5);
				double bezierRootsCountY = this.getBezierRoots(currentRelY, y1, y2, y, bezierRootsOtherCoords);
				for (int j = 0; j < bezierRootsCountY; ++j)
				{
					double currentBezierPointY = this.getBezierPointValue(currentRelY, y1, y2, y, ArrayExtensions.Get<double>(bezierRootsOtherCoords, j));

					minY = Math.Min(currentBezierPointY, minY);
					maxY = Math.Max(currentBezierPointY, maxY);
				}

				// Endpoints are included because roots cover only interior turning points; a
				// monotone segment's bounds come from its ends alone.
				left = MathHelper.min(new double[] { currentRelX, x, minX });
				top = MathHelper.min(new double[] { currentRelY, y, minY });
				double width = MathHelper.max(new double[] { currentRelX, x, maxX }) - left;
				double height = MathHelper.max(new double[] { currentRelY, y, maxY }) - top;

				Rectangle bezierBounds = new Rectangle(left, top, width, height);

				// Each curve box is unioned into the running bounds instead of extending point by
				// point.
				IRectangle rect = pathBounds != null
					? RectangleUtil._unionOfRectangles(new IRectangle[] { bezierBounds, pathBounds })
					: bezierBounds;
				pathBounds = rect;
				currentRelX = x;
				currentRelY = y;
			}
			else if ((int)command.CommandType == 3)
			{
				// Q
				var c = command as IQuadraticCommand;
				double bx = c.ControlPointX;
				double by = c.ControlPointY;
				double ex = c.X;
				double ey = c.Y;

				// get quadratic boundary for x
				double tx = Math.Max(Math.Min(this.getQuadraticRoot(currentRelX, bx, ex), 1), 0);
				// The parameter of the single turning point is clamped to [0, 1]; when it falls
				// outside, the clamped t lands on an endpoint, so the box reduces to the
				// endpoints.
				double pointX = this.getQuadraticPoint(currentRelX, bx, ex, tx);
				double minValueX = MathHelper.min(new double[] { currentRelX, ex, pointX });
				double maxValueX = MathHelper.max(new double[] { currentRelX, ex, pointX });

				// get quadratic boundary for y
				double ty = Math.Max(Math.Min(this.getQuadraticRoot(currentRelY, by, ey), 1), 0);
				double pointY = this.getQuadraticPoint(currentRelY, by, ey, ty);
				double minValueY = MathHelper.min(new double[] { currentRelY, ey, pointY });
				double maxValueY = MathHelper.max(new double[] { currentRelY, ey, pointY });

				// Get boundary rectangle for quadratic curve.
				Rectangle curveBoundBox = new Rectangle(minValueX, minValueY, maxValueX - minValueX, maxValueY - minValueY);
				// Example: start 0, control 10, end 0 on one axis gives t 0.5 and a peak of 5, so
				// that axis spans 0 to 5.
				pathBounds = pathBounds != null
					? RectangleUtil._unionOfRectangles(new IRectangle[] { curveBoundBox, pathBounds })
					: curveBoundBox;

				currentRelX = ex;
				currentRelY = ey;
			}
			else if ((int)command.CommandType == 4)
			{
				// A
				var c = command as IEllipticalCommand;
				// Consumes the next matrix for every arc, even one that is later skipped, so later
				// arcs keep their pairing with the list.
				IMatrix matrix = ArrayExtensions.shift<IMatrix>(matrices);

				// With no matrix the arc adds nothing to the bounds, but the pen still moves to
				// its end point below.
				if (matrix != null)
				{
					var matrixBasedPoint = PathGeometry._toCanvasArcPathCommand(c, currentRelX, currentRelY);

					double rx = matrixBasedPoint.RadiusX;
					double ry = matrixBasedPoint.RadiusY;

					double maxR = rx > ry ? rx : ry;
					// When the counterclockwise flag is 1, start and end are swapped below, so
					// addArcBoundaryByMatrix always receives the arc in one sweep direction.
					bool clockwise = matrixBasedPoint.counterclockwise != 1;
					double startAngle = matrixBasedPoint.startAngle;
					double endAngle = matrixBasedPoint.startAngle + matrixBasedPoint.sweepAngle;

					if (!DoubleHelper.isNaN(maxR) && !DoubleHelper.isNaN(startAngle) && !DoubleHelper.isNaN(endAngle))
					{
						if (!clockwise)
						{
							double temp = startAngle;
							startAngle = endAngle;
							endAngle = temp;
						}

						if (matrix != null)
						{
							pathBounds = this.addArcBoundaryByMatrix(maxR, startAngle, endAngle, matrix, pathBounds);
						}
					}
				}

				// The pen moves to the arc's end even when its bounds were skipped, so the
				// following commands start from the right place.
				currentRelX = PathGeometry._getCommandEndPointXCoordinate(c, null).Value;
				currentRelY = PathGeometry._getCommandEndPointYCoordinate(c, null).Value;
			}
			else if ((int)command.CommandType == 5)
			{
				// Z
				currentRelX = currentX;
				// Closing returns the pen to the last move point, because line and curve commands
				// never update currentX/Y.
				currentRelY = currentY;
			}
		}
		return pathBounds;
	}
	/// <summary>
	/// Same walk as the matrix-based builder, except that each arc's matrix is built here from its
	/// own radii, rotation and centre.
	/// </summary>
	public IRectangle _buildPathBoundRectangle(IPath path)
	{
		IRectangle pathBounds = null;
		double left = 0;
		double top = 0;
		double currentRelX = 0;
		double currentRelY = 0;
		double currentX = 0;
		double currentY = 0;
		foreach (IPathCommand command in path.commands)
        {
			if ((int)command.CommandType == 0)
			{
				// M
				var c = command as IMoveCommand;
				currentRelX = currentX = c.X;
				currentRelY = currentY = c.Y;

				pathBounds = this.expandPathBounds(pathBounds, c.X, c.Y);
			}
			else if ((int)command.CommandType == 1)
			{
				// L
				var c = command as ILineCommand;
				currentRelX = c.X;
				currentRelY = c.Y;

				pathBounds = this.expandPathBounds(pathBounds, c.X, c.Y);
			}
			else if ((int)command.CommandType == 2)
			{
				// C
				var c = command as ICurveCommand;

				double x1 = c.ControlPoint1X;
				double y1 = c.ControlPoint1Y;
				double x2 = c.ControlPoint2X;
				double y2 = c.ControlPoint2Y;
				double x = c.X;
				double y = c.Y;

				// Get bezier boundary for x and y coordinates separately.
				double minX = ChartDataLoader.GetDoubleValue(6);
				double maxX = ChartDataLoader.GetDoubleValue(5);
				double bezierRootsCountX = this.getBezierRoots(currentRelX, x1, x2, x, bezierRoots);
				for (int j = 0; j < bezierRootsCountX; ++j)
				{
					double currentBezierPointX = this.getBezierPointValue(currentRelX, x1, x2, x, ArrayExtensions.Get<double>(bezierRoots, j));

					minX = Math.Min(currentBezierPointX, minX);
					maxX = Math.Max(currentBezierPointX, maxX);
				}

				double minY = ChartDataLoader.GetDoubleValue(6);
				double maxY = ChartDataLoader.GetDoubleValue(5);
				double bezierRootsCountY = this.getBezierRoots(currentRelY, y1, y2, y, bezierRootsOtherCoords);
				for (int j = 0; j < bezierRootsCountY; ++j)
				{
					double currentBezierPointY = this.getBezierPointValue(currentRelY, y1, y2, y, ArrayExtensions.Get<double>(bezierRootsOtherCoords, j));

					minY = Math.Min(currentBezierPointY, minY);
					maxY = Math.Max(currentBezierPointY, maxY);
				}

				left = MathHelper.min(new double[] { currentRelX, x, minX });
				top = MathHelper.min(new double[] { currentRelY, y, minY });
				double width = MathHelper.max(new double[] { currentRelX, x, maxX }) - left;
				double height = MathHelper.max(new double[] { currentRelY, y, maxY }) - top;

				Rectangle bezierBounds = new Rectangle(left, top, width, height);

				IRectangle rect = pathBounds != null
					? RectangleUtil._unionOfRectangles(new IRectangle[] { bezierBounds, pathBounds })
					: bezierBounds;
				pathBounds = rect;
				currentRelX = x;
				currentRelY = y;
			}
			else if ((int)command.CommandType == 3)
			{
				// Q
				var c = command as IQuadraticCommand;
				double bx = c.ControlPointX;
				double by = c.ControlPointY;
				double ex = c.X;
				double ey = c.Y;


				// get quadratic boundary for x
				double tx = Math.Max(Math.Min(this.getQuadraticRoot(currentRelX, bx, ex), 1), 0);
				double pointX = this.getQuadraticPoint(currentRelX, bx, ex, tx);
				double minValueX = MathHelper.min(new double[] { currentRelX, ex, pointX });
				double maxValueX = MathHelper.max(new double[] { currentRelX, ex, pointX });

				// get quadratic boundary for y
				double ty = Math.Max(Math.Min(this.getQuadraticRoot(currentRelY, by, ey), 1), 0);
				double pointY = this.getQuadraticPoint(currentRelY, by, ey, ty);
				double minValueY = MathHelper.min(new double[] { currentRelY, ey, pointY });
				double maxValueY = MathHelper.max(new double[] { currentRelY, ey, pointY });

				// Get boundary rectangle for quadratic curve.
				Rectangle curveBoundBox = new Rectangle(minValueX, minValueY, maxValueX - minValueX, maxValueY - minValueY);
				pathBounds = pathBounds != null
					? RectangleUtil._unionOfRectangles(new IRectangle[] { curveBoundBox, pathBounds })
					: curveBoundBox;

				currentRelX = ex;
				currentRelY = ey;
			}
			else if ((int)command.CommandType == 4)
			{
				// A
				var c = command as IEllipticalCommand;
				// The arc is bounded on a circle of radius maxR, and the matrix then squeezes the
				// shorter axis. Example: rx 4, ry 2 gives scale factors 1 and 0.5, so the radius-4
				// circle becomes a 4 by 2 ellipse.
				double rotation = c.rotation;
				double rx = c.RadiusX;
				double ry = c.RadiusY;

				// The larger radius keeps factor 1 and the smaller becomes the ratio; equal radii
				// give 1 for both.
				double resultantRx = rx < ry ? rx / ry : 1;
				double resultantRy = rx > ry ? ry / rx : 1;

				var matrixBasedPoint = PathGeometry._toCanvasArcPathCommand(c, currentRelX, currentRelY);

				double maxR = rx > ry ? rx : ry;
				bool clockwise = matrixBasedPoint.counterclockwise != 1;
				double startAngle = matrixBasedPoint.startAngle;
				double endAngle = matrixBasedPoint.startAngle + matrixBasedPoint.sweepAngle;

				// The matrix is built only when its inputs are numbers; otherwise the arc adds
				// nothing, though the pen still advances.
				if(!DoubleHelper.isNaN(resultantRx) && !DoubleHelper.isNaN(resultantRy) && !DoubleHelper.isNaN(rotation)
					&& !DoubleHelper.isNaN(matrixBasedPoint.CenterX) && !DoubleHelper.isNaN(matrixBasedPoint.CenterY))
				{
					// The operations are called in the order scale, rotate, translate to place the
					// scaled circle at the arc's centre.
					Matrix matrix = new Matrix(null);
					matrix.scale(resultantRx, resultantRy);
					matrix.rotate(rotation, null);
					matrix.translate(matrixBasedPoint.CenterX, matrixBasedPoint.CenterY);

					if(!DoubleHelper.isNaN(maxR) && !DoubleHelper.isNaN(startAngle) && !DoubleHelper.isNaN(endAngle))
					{
						if(!clockwise)
						{
							double temp = startAngle;
							startAngle = endAngle;
							endAngle = temp;
						}

						pathBounds = this.addArcBoundaryByMatrix(maxR, startAngle, endAngle, matrix, pathBounds);
					}
				}

				// Updates the pen regardless of whether the arc widened the bounds.
				currentRelX = PathGeometry._getCommandEndPointXCoordinate(c, null).Value;
				currentRelY = PathGeometry._getCommandEndPointYCoordinate(c, null).Value;
			}
			else if ((int)command.CommandType == 5)
			{
				// Z
				currentRelX = currentX;
				currentRelY = currentY;
			}
		}
		return pathBounds;
	}
	/// <summary>
	/// Returns a zero-size rectangle at the point when bounds is null. Otherwise it mutates and
	/// returns the same instance, moving the near edge or growing the size so that the point lies
	/// inside.
	/// </summary>
	private IRectangle expandPathBounds(IRectangle bounds, double x, double y)
	{
		if(bounds == null)
		{
			return new Rectangle(x, y, 0, 0);
		}

		// The right edge is read before Left changes, so the new width is measured to the original
		// edge. Example: Left 0, width 10, x −5 gives Left −5, width 15.
		if (x < bounds.Left)
		{
			double right = bounds.right;
			bounds.Left = x;
			bounds.width = right - x;
		}
		else if (x > bounds.right)
		{
			bounds.width += x - bounds.right;
		}

		if (y < bounds.Top)
		{
			double bottom = bounds.bottom;
			bounds.Top = y;
			bounds.height = bottom - y;
		}
		else if (y > bounds.bottom)
		{
			bounds.height += y - bounds.bottom;
		}
		return bounds;
	}
	/// <summary>
	/// Returns the solutions of the cubic Bezier derivative, with coefficients a t² + b t + c, for
	/// one axis. It writes roots in [0, 1] into the buffer and returns the counter that is
	/// incremented for each root written in the linear and two-root branches.
	/// </summary>
	private double getBezierRoots(double p1, double c1, double c2, double p2, List<double> bezierRoots)
	{
		// These are the derivative's coefficients (the common factor 3 included). Example: p1 0,
		// c1 3, c2 3, p2 0 gives a 0, b −18, c 9, so t is 0.5.
		double a = 9 * c1 + 3 * p2 - 3 * p1 - 9 * c2;
		double b = 6 * c2 - 12 * c1 + 6 * p1;
		double c = 3 * c1 - 3 * p1;
		// Roots outside [0, 1] lie beyond the segment and are not stored.
		int count = 0;
		if (this.isZeroDouble(a))
		{
			if (this.isNotZeroDouble(b))
			{
				double t = -c / b;
				// With a zero quadratic term the derivative is linear, giving one root.
				if (t >= 0 && t <= 1)
				{
					MathHelpers._assignValueToArray<double>(bezierRoots, count++, t, ChartDataLoader.GetDoubleValue(2));
				}
			}
		}
		else
		{
			double d = b * b - 4 * a * c;
			if (this.isZeroDouble(d))
			{
				MathHelpers._assignValueToArray<double>(bezierRoots, 0, -b / (2 * a), ChartDataLoader.GetDoubleValue(2));
			}
			else if (d > 0.0)
			{
				double sqrt = MathHelper.sqrt(d);
				double t1 = (-b + sqrt) / (2 * a);
				double t2 = (-b - sqrt) / (2 * a);
				if (t1 >= 0 && t1 <= 1)
				{
					MathHelpers._assignValueToArray<double>(bezierRoots, count++, t1, ChartDataLoader.GetDoubleValue(2));
				}
				if (t2 >= 0 && t2 <= 1)
				{
					MathHelpers._assignValueToArray<double>(bezierRoots, count++, t2, ChartDataLoader.GetDoubleValue(2));
				}
			}
		}
		// A double is returned, and callers loop while the index is below it.
		return count;
	}
	/// <summary>
	/// Evaluates the cubic Bernstein form (1−t)³p1 + 3(1−t)²t c1 + 3(1−t)t² c2 + t³p2. Example: 0,
	/// 3, 3, 0 at t 0.5 gives 2.25.
	/// </summary>
	private double getBezierPointValue(double p1, double c1, double c2, double p2, double t)
	{
		double mt = 1 - t;
		return mt * mt * (mt * p1 + 3 * t * c1) + t * t * (t * p2 + 3 * mt * c2);
	}
	/// <summary>
	/// A value exactly at ±tolerance is neither zero here nor nonzero in isNotZeroDouble.
	/// </summary>
	private bool isZeroDouble(double value)
	{
		return value > -this._zeroDoubleTolerance && value < this._zeroDoubleTolerance;
	}
	private bool isNotZeroDouble(double value)
	{
		return value > this._zeroDoubleTolerance || value < -this._zeroDoubleTolerance;
	}
	/// <summary>
	/// Returns the t where a quadratic Bezier's derivative vanishes for one axis: (start − control)
	/// / (start + end − 2·control).
	/// </summary>
	private double getQuadraticRoot(double c1, double c, double p1)
	{
		// A zero denominator means the derivative never vanishes, so a value from ChartDataLoader
		// is returned instead; the caller clamps it to [0, 1].
		double denominator = c1 + p1 - 2 * c;
		if(denominator == 0)
		{
			return ChartDataLoader.GetDoubleValue(29);
		}

		return (c1 - c) / denominator;
	}
	/// <summary>
	/// Evaluates the quadratic Bernstein form (1−t)²c1 + 2(1−t)t c + t²c2.
	/// </summary>
	private double getQuadraticPoint(double c1, double c, double c2, double t)
	{
		double tRangeMapped = 1 - t;
		return  tRangeMapped * (tRangeMapped * c1 + 2 * t * c) + t * t * c2;
	}
	/// <summary>
	/// Places the arc's ends on a circle of radius maxR around the origin and transforms them,
	/// together with the four axis-extreme circle points, through the matrix. Both ends are always
	/// added; each axis point is added only when the quadrant tests say the sweep from point1 to
	/// point2 passes it. When maxR is 0 both ends sit at the origin, no quadrant branch matches,
	/// and only the ends are added.
	/// </summary>
	private IRectangle addArcBoundaryByMatrix(double maxR, double startAngle, double endAngle, IMatrix matrix, IRectangle bounds)
	{
		Point2D point1 = new Point2D(maxR * MathHelper.cos(startAngle), maxR * MathHelper.sin(startAngle));
		Point2D point2 = new Point2D(maxR * MathHelper.cos(endAngle), maxR * MathHelper.sin(endAngle));

		//Check X axis start and end of arc(used order from up (start) to down(end)).
		Point2D pointOnStartX = new Point2D(maxR, 0);
		// The four points where the circle meets the axes are its extremes before transformation.
		Point2D pointOnEndX = new Point2D(-maxR, 0);

		//Check Y axis start and end of arc(used order from right (start) to left(end)).
		Point2D pointOnStartY = new Point2D(0, maxR);
		Point2D pointOnEndY = new Point2D(0, -maxR);

		// Every point is transformed into path space first, so the quadrant tests below compare
		// only untransformed coordinates.
		IPoint transformedPoint1 = matrix.transformPoint(point1.X, point1.Y, null);
		bounds = this.expandPathBounds(bounds, transformedPoint1.X, transformedPoint1.Y);
		IPoint transformedPoint2 = matrix.transformPoint(point2.X, point2.Y, null);
		bounds = this.expandPathBounds(bounds, transformedPoint2.X, transformedPoint2.Y);

		IPoint transformedPointOnStartX = matrix.transformPoint(pointOnStartX.X, pointOnStartX.Y, null);
		IPoint transformedPointOnEndX = matrix.transformPoint(pointOnEndX.X, pointOnEndX.Y, null);
		IPoint transformedPointOnStartY = matrix.transformPoint(pointOnStartY.X, pointOnStartY.Y, null);
		IPoint transformedPointOnEndY = matrix.transformPoint(pointOnEndY.X, pointOnEndY.Y, null);

		// This branch handles a start in the first quadrant. Taking point1 as (R, 0) and point2 as
		// (−R, 0) exactly, the first two tests pass and add (0, R) and (−R, 0), which bound the
		// half-arc through positive y.
		if (point1.X > 0 && point1.Y >= 0)
		{
			if (point2.X <= 0 || point2.Y < point1.Y)
			{
				bounds = this.expandPathBounds(bounds, transformedPointOnStartY.X, transformedPointOnStartY.Y);
			}

			if (point2.Y <= 0 || (point2.X > point1.X && point2.Y >= 0))
			{
				bounds = this.expandPathBounds(bounds, transformedPointOnEndX.X, transformedPointOnEndX.Y);
			}

			if ((point2.X >= 0 && point2.Y <= 0) || (point2.X > point1.X && point2.Y >= 0))
			{
				bounds = this.expandPathBounds(bounds, transformedPointOnEndY.X, transformedPointOnEndY.Y);
			}

			if (point2.X > point1.X && point2.Y >= 0)
			{
				bounds = this.expandPathBounds(bounds, transformedPointOnStartX.X, transformedPointOnStartX.Y);
			}
		}
		else if (point1.X <= 0 && point1.Y > 0)
		{
			// This branch handles a start in the second quadrant: x not positive and y positive.
			if (point2.X <= 0 && point2.X > point1.X && point2.Y >= 0)
			{
				bounds = this.expandPathBounds(bounds, transformedPointOnStartY.X, transformedPointOnStartY.Y);
			}

			if (point2.Y <= 0 || (point2.X > point1.X && point2.Y >= 0))
			{
				bounds = this.expandPathBounds(bounds, transformedPointOnEndX.X, transformedPointOnEndX.Y);
			}

			if (point2.X >= 0 || (point2.X > point1.X && point2.Y >= 0))
			{
				bounds = this.expandPathBounds(bounds, transformedPointOnEndY.X, transformedPointOnEndY.Y);
			}

			if ((point2.X >= 0 && point2.Y >= 0) || (point2.X > point1.X && point2.Y >= 0))
			{
				bounds = this.expandPathBounds(bounds, transformedPointOnStartX.X, transformedPointOnStartX.Y);
			}
		}
		else if (point1.X < 0 && point1.Y <= 0)
		{
			// This branch handles a start in the third quadrant: x negative and y not positive.
			if (point2.X <= 0 && point2.Y > point1.Y)
			{
				bounds = this.expandPathBounds(bounds, transformedPointOnStartY.X, transformedPointOnStartY.Y);
			}

			if (point2.Y <= 0 && point2.X < point1.X)
			{
				bounds = this.expandPathBounds(bounds, transformedPointOnEndX.X, transformedPointOnEndX.Y);
			}

			if (point2.X >= 0 || point2.X <= 0 && point2.Y > point1.Y)
			{
				bounds = this.expandPathBounds(bounds, transformedPointOnEndY.X, transformedPointOnEndY.Y);
			}

			if ((point2.Y >= 0) || (point2.Y <= 0 && point2.X < point1.X))
			{
				bounds = this.expandPathBounds(bounds, transformedPointOnStartX.X, transformedPointOnStartX.Y);
			}
		}
		else if (point1.X >= 0 && point1.Y < 0)
		{
			// This branch handles a start in the fourth quadrant: x not negative and y negative.
			if (point2.X <= 0 || point2.Y < 0 && point2.X < point1.X)
			{
				bounds = this.expandPathBounds(bounds, transformedPointOnStartY.X, transformedPointOnStartY.Y);
			}

			if (point2.Y <= 0 && point2.X < point1.X)
			{
				bounds = this.expandPathBounds(bounds, transformedPointOnEndX.X, transformedPointOnEndX.Y);
			}

			if (point2.X >= 0 && point2.Y < point1.Y)
			{
				bounds = this.expandPathBounds(bounds, transformedPointOnEndY.X, transformedPointOnEndY.Y);
			}

			if ((point2.Y >= 0) || (point2.Y < 0 && point2.X < point1.X))
			{
				bounds = this.expandPathBounds(bounds, transformedPointOnStartX.X, transformedPointOnStartX.Y);
			}
		}
		// Returns the same rectangle instance that expandPathBounds mutated, or a new one if
		// bounds was null.
		return bounds;
	}
}
}
