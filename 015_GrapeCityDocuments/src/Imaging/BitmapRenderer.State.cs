using System;
using System.Drawing;
using System.Numerics;
using System.Threading.Tasks;
using GrapeCity.Documents.Drawing;
using GrapeCity.Documents.Factories;

namespace GrapeCity.Documents.Imaging
{
	/// <summary>
	/// What the renderer draws into and how: the target bitmap, an optional backdrop bitmap of
	/// the same size read in its place, clip, masks and transforms, and the pass objects that
	/// split a fill into four row bands run side by side.
	/// </summary>
	public partial class BitmapRenderer
	{
		/// <summary>The bitmap drawn into.</summary>
		internal GcBitmap sourceBitmap;

		/// <summary>When set, pixels are read from this bitmap and written to sourceBitmap.</summary>
		internal GcBitmap maskBitmap;

		internal Region clipRegion;

		internal bool hasClipRect;

		internal Rectangle clipBounds;

		/// <summary>From the space regions are given in to bitmap pixels.</summary>
		internal Matrix3x2 regionTransform = Matrix3x2.Identity;

		/// <summary>From bitmap pixels to the space brushes are laid out in.</summary>
		internal Matrix3x2 brushTransform = Matrix3x2.Identity;

		/// <summary>Records each painted pixel when set.</summary>
		internal BilevelBitmap bilevelMask;

		/// <summary>Scales the alpha of each painted pixel when set.</summary>
		internal GrayscaleBitmap grayscaleMask;

		/// <summary>When false, the mask bits of backdrop pixels carried through are set, else cleared.</summary>
		internal bool interpolationDisabled;

		/// <summary>When true, pixels are painted whole where their centre is inside, with no partial coverage.</summary>
		internal bool aliased;

		/// <summary>When true, coverage is sampled 5x5 a pixel instead of 3x3.</summary>
		internal bool highQuality;

		internal bool allowParallel = true;

		public BitmapRenderer(GcBitmap bitmap)
		{
			sourceBitmap = bitmap;
		}

		internal BlendMode activeBlendMode => BlendMode;

		/// <summary>Paints pixels whole where their centre is inside a shape, with no partial coverage.</summary>
		public bool Aliased
		{
			get => aliased;
			set => aliased = value;
		}

		/// <summary>Samples each edge pixel 5x5 instead of 3x3.</summary>
		public bool SlowAntialiasing
		{
			get => highQuality;
			set => highQuality = value;
		}

		public InterpolationMode InterpolationMode { get; set; }

		public bool ForceAntialiasingForText { get; set; }

		/// <summary>The source drawn over the backdrop after mixing by the blend operation.</summary>
		private static uint BlendPixel(uint dst, uint src, bool opaque, PixelBlender.BlendOperation operation) => PixelBlender.Blend(dst, src, opaque, operation, 1f);

		/// <summary>As BlendPixel, for a pixel the shape covers only in part.</summary>
		private static uint BlendPixelWeight(uint dst, uint src, bool opaque, PixelBlender.BlendOperation operation, float coverage) => PixelBlender.Blend(dst, src, opaque, operation, coverage);

		/// <summary>
		/// Fills the path with the brush laid over bounds: a hatch brush by the path's own
		/// polygons, any other brush through a Region of the path.
		/// </summary>
		internal void FillPath(GraphicsPath path, Drawing.Brush brush, RectangleF bounds)
		{
			if (brush is HatchBrush hatchBrush)
				FillPath(path, hatchBrush);
			else
				FillRegion(new Region(path), brush, bounds);
		}

		/// <summary>
		/// Fills the region, mapped by transform, with the hatch brush's pattern.
		/// </summary>
		private void FillRegionVectorHatchImpl(Region region, HatchBrush brush, Matrix3x2 transform)
		{
			GcBitmap target = sourceBitmap;
			if (target == null)
				throw new Exception(Localization.Strings.GcBitmapNotInit);
			if (target.Premultiplied && !target.Opaque)
				throw new Exception(Localization.Strings.CannotRenderPremultipliedAlpha);
			GcBitmap backdrop = maskBitmap;
			bool keepBackdrop = true;
			if (backdrop == null)
			{
				backdrop = target;
				keepBackdrop = false;
			}
			else
			{
				if (!backdrop.HasImage)
					throw new Exception(Localization.Strings.EmptySourceBitmap);
				if (backdrop.PixelWidth != target.PixelWidth || backdrop.PixelHeight != target.PixelHeight)
					throw new Exception(Localization.Strings.SourceBitmapHasDifferentSize);
				if (backdrop.Premultiplied && !backdrop.Opaque)
					throw new Exception(Localization.Strings.CannotRenderPremultipliedAlpha);
			}
			if (!region.MapToBitmap(transform))
				return;
			Rectangle bounds = hasClipRect ? clipBounds : new Rectangle(0, 0, target.PixelWidth, target.PixelHeight);
			int x1 = Math.Max((int)(region.Left - 0.995f), bounds.X);
			int x2 = Math.Min((int)(region.Right + 0.995f), bounds.Right);
			if (x1 >= x2)
				return;
			int y1 = Math.Max((int)(region.Top - 0.995f), bounds.Y);
			int y2 = Math.Min((int)(region.Bottom + 0.995f), bounds.Bottom);
			var source = new PixelSource(brush);
			var shapeMask = grayscaleMask;
			var mask = bilevelMask;
			bool interpolate = !interpolationDisabled, aliased = this.aliased, quality = highQuality;
			var mode = activeBlendMode;
			RunBands(y1, y2, (from, to) => RenderBlended(from, to, x1, x2, source, target, backdrop, shapeMask, mask, keepBackdrop, interpolate, region, mode, aliased, quality));
		}

		/// <summary>
		/// Runs the rows y1 to y2 in four bands side by side when allowed and there are 8 or
		/// more, else in one go.
		/// </summary>
		private void RunBands(int y1, int y2, Action<int, int> rows)
		{
			if (!allowParallel || y2 - y1 < 8)
			{
				rows(y1, y2);
				return;
			}
			int b1 = ((y2 - y1) >> 2) + y1;
			int b2 = (y2 - b1) / 3 + b1;
			int b3 = ((y2 - b2) >> 1) + b2;
			Task.WaitAll(Task.Run(() => rows(y1, b1)), Task.Run(() => rows(b1, b2)), Task.Run(() => rows(b2, b3)), Task.Run(() => rows(b3, y2)));
		}

		/// <summary>
		/// Fills rows y1 to y2, columns x1 to x2, inside the polygons with the hatch source,
		/// reading the backdrop and writing the target, by the rules RenderBlended follows for a
		/// region. maxIntersections bounds the crossings a row can have.
		/// </summary>
		private static unsafe void FillHatchedPolygonRows(int y1, int y2, int x1, int x2, PointF[][] polygons, PixelSource source, bool winding,
			GcBitmap target, GcBitmap backdrop, GrayscaleBitmap shapeMask, BilevelBitmap mask, bool keepBackdrop, bool interpolate,
			int maxIntersections, BlendMode blendMode, bool aliased, bool quality)
		{
			PixelBlender.BlendOperation operation = blendMode != BlendMode.Normal ? PixelBlender.GetBlendOperation(blendMode) : null;
			int width = target.PixelWidth;
			bool opaque = backdrop.Opaque;
			var xs = new float[Math.Max(maxIntersections, 2)];
			var flags = new bool[xs.Length];
			int samples = quality ? 5 : 3;
			int len = Math.Max(x2 - x1, 0) * samples;
			var coverage = new byte[Math.Max(len * samples, 1)];
			fixed (byte* c = coverage)
			{
				for (int y = y1; y < y2; y++)
				{
					uint* dstRow = target.pixels + y * width;
					uint* srcRow = backdrop.pixels + y * width;
					byte* shapeRow = shapeMask == null ? null : shapeMask.pixels + y * width;
					byte* maskRow = mask == null ? null : mask.GetRow(y);

					void Paint(int x, int covered, int total)
					{
						uint color = source.ColorAt(x, y);
						if (shapeRow != null)
							color = PixelBlender.ScaleAlpha(color, shapeRow[x]);
						if (mask != null && !PixelBlender.IsVisible(color))
						{
							if (keepBackdrop)
							{
								dstRow[x] = PixelBlender.CarryBackdrop(srcRow[x], opaque);
								mask.WriteBit(maskRow, x, interpolate);
							}
							return;
						}
						if (covered == total)
							dstRow[x] = operation == null ? (opaque ? PixelBlender.SourceOverOpaque(srcRow[x], color) : PixelBlender.SourceOver(srcRow[x], color)) : BlendPixel(srcRow[x], color, opaque, operation);
						else
							dstRow[x] = operation == null ? (opaque ? PixelBlender.SourceOverOpaqueCovered(srcRow[x], color, (float)covered / total) : PixelBlender.SourceOverCovered(srcRow[x], color, (float)covered / total))
								: BlendPixelWeight(srcRow[x], color, opaque, operation, (float)covered / total);
						if (mask != null)
							mask.SetBit(maskRow, x);
					}

					if (aliased)
					{
						int n = winding ? PixelBlender.WindingSpans(polygons, xs, flags, y + 0.5f) : PixelBlender.EvenOddSpans(polygons, xs, y + 0.5f);
						n = PixelBlender.ClipSpans(xs, n, x1, x2);
						for (int k = 0; k < n; k += 2)
							for (int x = (int)(xs[k] + 0.5f); x < (int)(xs[k + 1] + 0.5f); x++)
								Paint(x, 1, 1);
						continue;
					}
					PixelBlender.SetFlags(c, coverage.Length, false);
					if (quality)
						MarkPathSpans5(xs, c, c + len, c + 2 * len, c + 3 * len, c + 4 * len, x1 * 5, polygons, flags, winding, y, x1, x2);
					else
						MarkPathSpans3(xs, c, c + len, c + 2 * len, x1 * 3, polygons, flags, winding, y, x1, x2);
					for (int x = x1; x < x2; x++)
					{
						int covered = 0;
						for (int row = 0; row < samples; row++)
							for (int j = 0; j < samples; j++)
								covered += c[row * len + (x - x1) * samples + j];
						if (covered != 0)
							Paint(x, covered, samples * samples);
					}
				}
			}
		}

		/// <summary>
		/// One fill of a region with a brush filler, cut into four row bands band1End, band2End and band3End
		/// apart, each run by one of the task methods.
		/// </summary>
		private class FillPassContext
		{
			internal BitmapRenderer thisRenderer;
			internal BrushFiller fillBrush;
			internal Matrix3x2 wbToBrushTransform;
			internal Region wbBounds;
			internal GcBitmap target, source;
			internal bool InPlace, interpolate, aliased, highQuality;
			internal int xL, xR, yT, yB, band1End, band2End, band3End;
			internal BilevelBitmap mImage;
			internal GrayscaleBitmap mBitmap;

			private void Rows(int from, int to) =>
				RenderScanlines(from, to, xL, xR, fillBrush, wbToBrushTransform, target, source, mBitmap, mImage, InPlace, interpolate, wbBounds, thisRenderer.activeBlendMode, aliased, highQuality);

			internal void first_task() => Rows(yT, band1End);

			internal void second_task() => Rows(band1End, band2End);

			internal void third_task() => Rows(band2End, band3End);

			internal void fourth_task() => Rows(band3End, yB);
		}

		/// <summary>The same pass for a brush laid over given bounds.</summary>
		private sealed class BrushPassContext : FillPassContext
		{
		}

		/// <summary>
		/// One fill of a region with a single colour, cut into four row bands at step1, step2
		/// and step3.
		/// </summary>
		private sealed class RenderJob
		{
			internal uint color;
			internal Region region;
			internal BitmapRenderer renderer;
			internal GcBitmap bitmap, sourceBitmap;
			internal bool useSource, doCarry, clippedSrcAlpha, fSrcOpaque;
			internal int startX, endX, startY, endY, step1, step2, step3;
			internal BilevelBitmap alphaBitmap;
			internal GrayscaleBitmap grayAlphaBitmap;

			private void Rows(int from, int to) =>
				RenderRowRange(from, to, startX, endX, color, bitmap, sourceBitmap, grayAlphaBitmap, alphaBitmap, useSource, doCarry, region, renderer.activeBlendMode, clippedSrcAlpha, fSrcOpaque);

			internal void RenderAction0() => Rows(startY, step1);

			internal void RenderAction1() => Rows(step1, step2);

			internal void RenderAction2() => Rows(step2, step3);

			internal void RenderAction3() => Rows(step3, endY);
		}
	}
}
