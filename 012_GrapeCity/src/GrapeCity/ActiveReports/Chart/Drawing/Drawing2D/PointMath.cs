/*
 * Static PointF helpers: an affine transform through Vector2, and component-wise addition.
 */
using System.Drawing;
using System.Numerics;

namespace GrapeCity.ActiveReports.Chart.Drawing.Drawing2D
{
	/// <summary>
	/// Point arithmetic for paths.
	/// </summary>
	internal static class PointMath
	{
		public static PointF Transform(PointF point, Matrix3x2 matrix)
		{
			// Matrix3x2 carries translation, so (1, 2) under a translation of (10, 0) becomes (11,
			// 2).
			Vector2 result = Vector2.Transform(new Vector2(point.X, point.Y), matrix);
			return new PointF(result.X, result.Y);
		}

		public static PointF Add(PointF a, PointF b)
		{
			return new PointF(a.X + b.X, a.Y + b.Y);
		}
	}
}
