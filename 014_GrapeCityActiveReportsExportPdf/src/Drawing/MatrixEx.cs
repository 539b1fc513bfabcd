using System.Drawing;
using System.Numerics;

namespace GrapeCity.ActiveReports.Drawing
{
	/// <summary>
	/// Matrix helpers of the drawing code.
	/// </summary>
	internal static class MatrixEx
	{
		/// <summary>
		/// Transforms the points in place.
		/// </summary>
		public static void TransformPoints(Matrix3x2 matrix, PointF[] points)
		{
			for (var i = 0; i < points.Length; i++)
			{
				var point = Vector2.Transform(new Vector2(points[i].X, points[i].Y), matrix);
				points[i] = new PointF(point.X, point.Y);
			}
		}
	}
}
