using System;
using System.Collections.Generic;
using System.Drawing;
using System.Numerics;
using GrapeCity.Documents.Drawing;
using GrapeCity.Documents.Factories;

namespace GrapeCity.Documents.Imaging
{
	/// <summary>
	/// An area to fill: a set of polygons, intersected with any shapes combined into it.
	/// MapToBitmap or MapToBitmapAndBrush maps it into bitmap space and finds its bounds;
	/// CreateScanner then gives a scanner that returns the covered spans of any row.
	/// </summary>
	public class Region
	{
		/// <summary>
		/// Polygons with their fill rule and the matrix from their own space to the region's.
		/// </summary>
		private sealed class Part
		{
			internal PointF[][] Polygons;
			internal bool Winding;
			internal Matrix3x2 Matrix;
			internal PointF[][] Device;
			internal RectangleF Bounds;
		}

		private readonly List<Part> parts = new List<Part>();

		internal float Left, Right, Top, Bottom;

		internal float BrushLeft, BrushRight, BrushTop, BrushBottom;

		internal bool BrushBoundsEmpty;

		public Region(RectangleF rect)
		{
			parts.Add(new Part
			{
				Polygons = new[] { new[] { new PointF(rect.Left, rect.Top), new PointF(rect.Right, rect.Top), new PointF(rect.Right, rect.Bottom), new PointF(rect.Left, rect.Bottom) } },
				Matrix = Matrix3x2.Identity
			});
		}

		public Region(GraphicsPath path)
		{
			parts.Add(FromPath(path, Matrix3x2.Identity));
		}

		private Region()
		{
		}

		public Region Clone()
		{
			var copy = new Region();
			foreach (var p in parts)
				copy.parts.Add(new Part { Polygons = p.Polygons, Winding = p.Winding, Matrix = p.Matrix });
			return copy;
		}

		/// <summary>A copy of the region mapped by matrix.</summary>
		internal Region Transformed(Matrix3x2 matrix)
		{
			var copy = Clone();
			foreach (var p in copy.parts)
				p.Matrix *= matrix;
			return copy;
		}

		/// <summary>
		/// Combines the other region, mapped by matrix into this region's space, into this one,
		/// and returns this region.
		/// </summary>
		public Region CombineWithRegion(Region region, RegionCombineMode mode, Matrix3x2 matrix)
		{
			foreach (var p in region.parts)
				parts.Add(new Part { Polygons = p.Polygons, Winding = p.Winding, Matrix = p.Matrix * matrix });
			return this;
		}

		public Region CombineWithPath(GraphicsPath path, RegionCombineMode mode, Matrix3x2 matrix)
		{
			parts.Add(FromPath(path, matrix));
			return this;
		}

		private static Part FromPath(GraphicsPath path, Matrix3x2 matrix)
		{
			var figures = path.Figures;
			var polygons = new PointF[figures.Length][];
			for (int i = 0; i < figures.Length; i++)
				polygons[i] = figures[i].Points;
			return new Part { Polygons = polygons, Winding = path.FillMode == FillMode.Winding, Matrix = matrix };
		}

		/// <summary>
		/// Maps the region into bitmap space by transform and sets its bounds; false when it
		/// covers nothing.
		/// </summary>
		internal bool MapToBitmap(Matrix3x2 transform)
		{
			RectangleF bounds = RectangleF.Empty;
			for (int i = 0; i < parts.Count; i++)
			{
				var p = parts[i];
				var m = p.Matrix * transform;
				p.Device = new PointF[p.Polygons.Length][];
				float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
				for (int j = 0; j < p.Polygons.Length; j++)
				{
					var src = p.Polygons[j];
					var dst = p.Device[j] = new PointF[src.Length];
					for (int k = 0; k < src.Length; k++)
					{
						var pt = Vector2.Transform(new Vector2(src[k].X, src[k].Y), m);
						dst[k] = new PointF(pt.X, pt.Y);
						minX = Math.Min(minX, pt.X);
						maxX = Math.Max(maxX, pt.X);
						minY = Math.Min(minY, pt.Y);
						maxY = Math.Max(maxY, pt.Y);
					}
				}
				p.Bounds = minX <= maxX ? RectangleF.FromLTRB(minX, minY, maxX, maxY) : RectangleF.Empty;
				bounds = i == 0 ? p.Bounds : RectangleF.Intersect(bounds, p.Bounds);
			}
			Left = bounds.Left;
			Right = bounds.Right;
			Top = bounds.Top;
			Bottom = bounds.Bottom;
			return bounds.Width > 0 && bounds.Height > 0;
		}

		/// <summary>
		/// As MapToBitmap, and also sets the bounds in brush space by mapping the bitmap-space
		/// bounds through toBrush; BrushBoundsEmpty is true when those are empty.
		/// </summary>
		internal bool MapToBitmapAndBrush(Matrix3x2 toBitmap, Matrix3x2 toBrush)
		{
			bool any = MapToBitmap(toBitmap);
			var c0 = Vector2.Transform(new Vector2(Left, Top), toBrush);
			var c1 = Vector2.Transform(new Vector2(Right, Top), toBrush);
			var c2 = Vector2.Transform(new Vector2(Left, Bottom), toBrush);
			var c3 = Vector2.Transform(new Vector2(Right, Bottom), toBrush);
			BrushLeft = Math.Min(Math.Min(c0.X, c1.X), Math.Min(c2.X, c3.X));
			BrushRight = Math.Max(Math.Max(c0.X, c1.X), Math.Max(c2.X, c3.X));
			BrushTop = Math.Min(Math.Min(c0.Y, c1.Y), Math.Min(c2.Y, c3.Y));
			BrushBottom = Math.Max(Math.Max(c0.Y, c1.Y), Math.Max(c2.Y, c3.Y));
			BrushBoundsEmpty = !any || BrushRight <= BrushLeft || BrushBottom <= BrushTop;
			return any;
		}

		internal RegionScanner CreateScanner() => new RegionScanner(this);

		/// <summary>
		/// Finds the spans a row of the mapped region covers. Each call gets its own arrays, so
		/// one scanner may serve several threads.
		/// </summary>
		internal sealed class RegionScanner
		{
			private readonly Region region;
			private readonly int maxCrossings;

			internal RegionScanner(Region region)
			{
				this.region = region;
				foreach (var p in region.parts)
				{
					int n = 0;
					foreach (var poly in p.Device)
						n += poly.Length;
					maxCrossings = Math.Max(maxCrossings, n);
				}
			}

			/// <summary>
			/// Puts the covered spans of the row at height row, cut to left..right, into xs as
			/// start, end pairs in order, and returns how many numbers it put.
			/// </summary>
			internal int GetSpans(out float[] xs, float row, float left, float right)
			{
				xs = new float[Math.Max(maxCrossings * 2, 2)];
				var flags = new bool[xs.Length];
				var other = new float[xs.Length];
				int count = 0;
				for (int i = 0; i < region.parts.Count; i++)
				{
					var p = region.parts[i];
					var target = i == 0 ? xs : other;
					int n = p.Winding ? PixelBlender.WindingSpans(p.Device, target, flags, row) : PixelBlender.EvenOddSpans(p.Device, target, row);
					n = PixelBlender.ClipSpans(target, n, left, right);
					count = i == 0 ? n : Intersect(xs, count, other, n);
				}
				return count;
			}

			/// <summary>
			/// Leaves in a the spans common to a and b, and returns their count.
			/// </summary>
			private static int Intersect(float[] a, int na, float[] b, int nb)
			{
				var result = new List<float>();
				int i = 0, j = 0;
				while (i < na && j < nb)
				{
					float start = Math.Max(a[i], b[j]);
					float end = Math.Min(a[i + 1], b[j + 1]);
					if (start < end)
					{
						result.Add(start);
						result.Add(end);
					}
					if (a[i + 1] < b[j + 1])
						i += 2;
					else
						j += 2;
				}
				result.CopyTo(a);
				return result.Count;
			}
		}
	}
}
