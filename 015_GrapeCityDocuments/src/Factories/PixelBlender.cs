using System;
using System.Drawing;
using System.Numerics;
using GrapeCity.Documents.Drawing;

namespace GrapeCity.Documents.Factories
{
	/// <summary>
	/// Pixel arithmetic of the bitmap renderer. Colours are straight-alpha 0xAARRGGBB values;
	/// "opaque" variants write onto a backdrop known to be fully opaque.
	/// </summary>
	internal static class PixelBlender
	{
		/// <summary>
		/// Mixes backdrop and source colours (each channel 0..1) by a blend mode.
		/// </summary>
		internal delegate Vector3 BlendOperation(Vector3 backdrop, Vector3 source);

		/// <summary>Source over an opaque backdrop.</summary>
		internal static uint SourceOverOpaque(uint dst, uint src) => Over(dst, src, (src >> 24) / 255f, true);

		/// <summary>Source over a backdrop of any alpha.</summary>
		internal static uint SourceOver(uint dst, uint src) => Over(dst, src, (src >> 24) / 255f, false);

		/// <summary>As SourceOverOpaque, with the source alpha scaled by the covered share of the pixel.</summary>
		internal static uint SourceOverOpaqueCovered(uint dst, uint src, float coverage) => Over(dst, src, (src >> 24) / 255f * coverage, true);

		/// <summary>As SourceOver, with the source alpha scaled by the covered share of the pixel.</summary>
		internal static uint SourceOverCovered(uint dst, uint src, float coverage) => Over(dst, src, (src >> 24) / 255f * coverage, false);

		private static uint Over(uint dst, uint src, float sa, bool opaque)
		{
			float da = opaque ? 1f : (dst >> 24) / 255f;
			float oa = sa + da * (1 - sa);
			if (oa <= 0)
				return 0;
			uint result = (uint)(oa * 255 + 0.5f) << 24;
			for (int shift = 0; shift < 24; shift += 8)
			{
				float cs = (src >> shift) & 0xFF, cd = (dst >> shift) & 0xFF;
				result |= (uint)((cs * sa + cd * da * (1 - sa)) / oa + 0.5f) << shift;
			}
			return result;
		}

		/// <summary>True when the colour shows, that is its alpha is not zero.</summary>
		internal static bool IsVisible(uint color) => (color >> 24) != 0;

		/// <summary>The backdrop pixel carried through unpainted, kept fully opaque on an opaque bitmap.</summary>
		internal static uint CarryBackdrop(uint pixel, bool opaque) => opaque ? pixel | 0xFF000000u : pixel;

		/// <summary>The colour with its alpha scaled by a mask byte (255 keeps it).</summary>
		internal static uint ScaleAlpha(uint color, byte mask) => (color & 0xFFFFFFu) | (uint)((color >> 24) * mask / 255) << 24;

		/// <summary>Sets count bytes from p to 1 (value true) or 0; nothing for count below 1.</summary>
		internal static unsafe void SetFlags(byte* p, int count, bool value)
		{
			byte b = value ? (byte)1 : (byte)0;
			for (int k = 0; k < count; k++)
				p[k] = b;
		}

		/// <summary>The point (x, y) mapped by the matrix.</summary>
		internal static Vector2 TransformPoint(float x, float y, Matrix3x2 matrix) => Vector2.Transform(new Vector2(x, y), matrix);

		/// <summary>
		/// Crossings of the polygons' edges with the line at height y, in order, into xs: by the
		/// even-odd rule each pair is a covered span. An edge counts its upper end and not its
		/// lower one, so a vertex is crossed once.
		/// </summary>
		internal static int EvenOddSpans(PointF[][] polygons, float[] xs, float y)
		{
			int count = 0;
			foreach (var poly in polygons)
			{
				if (poly == null)
					continue;
				for (int k = 0, j = poly.Length - 1; k < poly.Length; j = k++)
				{
					PointF a = poly[j], b = poly[k];
					if ((a.Y <= y) != (b.Y <= y))
						xs[count++] = a.X + (y - a.Y) * (b.X - a.X) / (b.Y - a.Y);
				}
			}
			Array.Sort(xs, 0, count);
			return count;
		}

		/// <summary>
		/// Covered spans at height y by the non-zero winding rule, into xs as start, end pairs;
		/// flags is scratch space as long as xs for each crossing's direction.
		/// </summary>
		internal static int WindingSpans(PointF[][] polygons, float[] xs, bool[] flags, float y)
		{
			int count = 0;
			foreach (var poly in polygons)
			{
				if (poly == null)
					continue;
				for (int k = 0, j = poly.Length - 1; k < poly.Length; j = k++)
				{
					PointF a = poly[j], b = poly[k];
					if ((a.Y <= y) != (b.Y <= y))
					{
						xs[count] = a.X + (y - a.Y) * (b.X - a.X) / (b.Y - a.Y);
						flags[count++] = b.Y > a.Y;
					}
				}
			}
			Array.Sort(xs, flags, 0, count);
			int winding = 0, spans = 0;
			for (int k = 0; k < count; k++)
			{
				int before = winding;
				winding += flags[k] ? 1 : -1;
				if (before == 0 || winding == 0)
					xs[spans++] = xs[k];
			}
			return spans;
		}

		/// <summary>
		/// Cuts the spans in xs to left..right, drops those left empty, and returns the new count.
		/// </summary>
		internal static int ClipSpans(float[] xs, int count, float left, float right)
		{
			int kept = 0;
			for (int k = 0; k + 1 < count; k += 2)
			{
				float start = Math.Max(xs[k], left), end = Math.Min(xs[k + 1], right);
				if (start < end)
				{
					xs[kept++] = start;
					xs[kept++] = end;
				}
			}
			return kept;
		}

		/// <summary>The mixing function of a blend mode other than Normal.</summary>
		internal static BlendOperation GetBlendOperation(BlendMode mode)
		{
			switch (mode)
			{
				case BlendMode.Multiply: return (b, s) => b * s;
				case BlendMode.Screen: return (b, s) => b + s - b * s;
				case BlendMode.Overlay: return (b, s) => Each(s, b, HardLight);
				case BlendMode.Darken: return Vector3.Min;
				case BlendMode.Lighten: return Vector3.Max;
				case BlendMode.ColorDodge: return (b, s) => Each(b, s, (cb, cs) => cb == 0 ? 0 : cs >= 1 ? 1 : Math.Min(1, cb / (1 - cs)));
				case BlendMode.ColorBurn: return (b, s) => Each(b, s, (cb, cs) => cb >= 1 ? 1 : cs <= 0 ? 0 : 1 - Math.Min(1, (1 - cb) / cs));
				case BlendMode.HardLight: return (b, s) => Each(b, s, HardLight);
				case BlendMode.SoftLight: return (b, s) => Each(b, s, SoftLight);
				case BlendMode.Difference: return (b, s) => Vector3.Abs(b - s);
				case BlendMode.Exclusion: return (b, s) => b + s - 2 * b * s;
				case BlendMode.Hue: return (b, s) => SetLum(SetSat(s, Sat(b)), Lum(b));
				case BlendMode.Saturation: return (b, s) => SetLum(SetSat(b, Sat(s)), Lum(b));
				case BlendMode.Color: return (b, s) => SetLum(s, Lum(b));
				case BlendMode.Luminosity: return (b, s) => SetLum(b, Lum(s));
				default: return (b, s) => s;
			}
		}

		/// <summary>
		/// The source, its colour first mixed with the backdrop's by the operation in proportion
		/// to the backdrop's alpha, drawn over the backdrop with its alpha scaled by coverage.
		/// </summary>
		internal static uint Blend(uint dst, uint src, bool opaque, BlendOperation operation, float coverage)
		{
			float ab = opaque ? 1f : (dst >> 24) / 255f;
			var cb = ToVector(dst);
			var cs = ToVector(src);
			var mixed = Vector3.Clamp((1 - ab) * cs + ab * operation(cb, cs), Vector3.Zero, Vector3.One);
			uint color = (src & 0xFF000000u) | (uint)(mixed.X * 255 + 0.5f) << 16 | (uint)(mixed.Y * 255 + 0.5f) << 8 | (uint)(mixed.Z * 255 + 0.5f);
			return Over(dst, color, (src >> 24) / 255f * coverage, opaque);
		}

		private static Vector3 ToVector(uint c) => new Vector3((c >> 16) & 0xFF, (c >> 8) & 0xFF, c & 0xFF) / 255f;

		private static Vector3 Each(Vector3 b, Vector3 s, Func<float, float, float> f) => new Vector3(f(b.X, s.X), f(b.Y, s.Y), f(b.Z, s.Z));

		private static float HardLight(float cb, float cs) => cs <= 0.5f ? cb * 2 * cs : cb + (2 * cs - 1) - cb * (2 * cs - 1);

		private static float SoftLight(float cb, float cs)
		{
			if (cs <= 0.5f)
				return cb - (1 - 2 * cs) * cb * (1 - cb);
			float d = cb <= 0.25f ? ((16 * cb - 12) * cb + 4) * cb : (float)Math.Sqrt(cb);
			return cb + (2 * cs - 1) * (d - cb);
		}

		private static float Lum(Vector3 c) => 0.3f * c.X + 0.59f * c.Y + 0.11f * c.Z;

		private static float Sat(Vector3 c) => Math.Max(c.X, Math.Max(c.Y, c.Z)) - Math.Min(c.X, Math.Min(c.Y, c.Z));

		private static Vector3 SetLum(Vector3 c, float l)
		{
			c += new Vector3(l - Lum(c));
			float lum = Lum(c), min = Math.Min(c.X, Math.Min(c.Y, c.Z)), max = Math.Max(c.X, Math.Max(c.Y, c.Z));
			if (min < 0)
				c = new Vector3(lum) + (c - new Vector3(lum)) * lum / (lum - min);
			if (max > 1)
				c = new Vector3(lum) + (c - new Vector3(lum)) * (1 - lum) / (max - lum);
			return c;
		}

		private static Vector3 SetSat(Vector3 c, float s)
		{
			float min = Math.Min(c.X, Math.Min(c.Y, c.Z)), max = Math.Max(c.X, Math.Max(c.Y, c.Z));
			if (max <= min)
				return Vector3.Zero;
			return (c - new Vector3(min)) * s / (max - min);
		}
	}
}
