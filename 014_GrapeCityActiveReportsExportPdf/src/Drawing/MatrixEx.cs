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
		/// The matrix joined with a translation, before it (Prepend) or after it (Append).
		/// </summary>
		public static Matrix3x2 Translate(Matrix3x2 matrix, float x, float y, MatrixOrderEx order) =>
			order == MatrixOrderEx.Prepend ? Matrix3x2.CreateTranslation(x, y) * matrix : matrix * Matrix3x2.CreateTranslation(x, y);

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
