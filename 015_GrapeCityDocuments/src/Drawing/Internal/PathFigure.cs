using System.Drawing;
using System.Numerics;

namespace GrapeCity.Documents.Drawing.Internal
{
	/// <summary>
	/// One closed polygon of a GraphicsPath. Flatten maps its points through a matrix and keeps
	/// the result with its bounds, for the scanline fill that follows.
	/// </summary>
	internal class PathFigure
	{
		private readonly PointF[] points;

		internal PathFigure(PointF[] points, bool closed = true)
		{
			this.points = points;
			Closed = closed;
		}

		/// <summary>False for a figure ended open: its outline has no edge back to the start.</summary>
		internal bool Closed { get; }

		internal PointF[] Points => points;

		internal PointF[] TransformedPoints { get; private set; }

		internal float TransformedMinX { get; private set; }

		internal float TransformedMaxX { get; private set; }

		internal float TransformedMinY { get; private set; }

		internal float TransformedMaxY { get; private set; }

		/// <summary>
		/// Edges a scanline can cross: one per point of a polygon that encloses area, else 0.
		/// </summary>
		internal int MaxIntersections { get; private set; }

		/// <summary>
		/// Returns false, and leaves no points, for a figure of fewer than three points.
		/// </summary>
		internal bool Flatten(Matrix3x2 matrix)
		{
			MaxIntersections = 0;
			TransformedPoints = null;
			if (points.Length < 3)
				return false;
			var t = new PointF[points.Length];
			for (int i = 0; i < t.Length; i++)
			{
				var v = Vector2.Transform(new Vector2(points[i].X, points[i].Y), matrix);
				t[i] = new PointF(v.X, v.Y);
				if (i == 0 || v.X < TransformedMinX) TransformedMinX = v.X;
				if (i == 0 || v.X > TransformedMaxX) TransformedMaxX = v.X;
				if (i == 0 || v.Y < TransformedMinY) TransformedMinY = v.Y;
				if (i == 0 || v.Y > TransformedMaxY) TransformedMaxY = v.Y;
			}
			TransformedPoints = t;
			MaxIntersections = t.Length;
			return true;
		}
	}
}
