using System;
using System.Drawing;
using System.Numerics;
using GrapeCity.Documents.Drawing;
using GrapeCity.Documents.Imaging.Util;

namespace GrapeCity.Documents.Imaging.Internal
{
	/// <summary>
	/// A radial gradient whose start centre differs from the end circle's centre: each point
	/// takes the colour of the position t of the circle, grown from the start centre (radius 0)
	/// to the end ellipse, that passes through it.
	/// </summary>
	internal sealed class ExtendedRadialGradientFiller : BrushFiller
	{
		private readonly ColorRamp ramp;
		private readonly Vector2 focus, center, scale;

		internal ExtendedRadialGradientFiller(RadialGradientBrush brush, RectangleF bounds)
		{
			ramp = new ColorRamp(brush.StartColor, brush.EndColor);
			// Work in a space where the end ellipse is the unit circle.
			scale = new Vector2(Math.Max(bounds.Width / 2, 1e-6f), Math.Max(bounds.Height / 2, 1e-6f));
			var origin = new Vector2(bounds.X, bounds.Y);
			var size = new Vector2(bounds.Width, bounds.Height);
			focus = (origin + new Vector2(brush.CenterOfStartCircle.X, brush.CenterOfStartCircle.Y) * size) / scale;
			center = (origin + new Vector2(brush.CenterOfEndCircle.X, brush.CenterOfEndCircle.Y) * size) / scale;
		}

		/// <summary>
		/// Solves |p - (f + t(c - f))| = t for the largest t: the circle at t has its centre
		/// moved t of the way from the focus f to the centre c, and radius t.
		/// </summary>
		internal override uint ColorAt(Vector2 point)
		{
			var p = point / scale - focus;
			var d = center - focus;
			float a = d.LengthSquared() - 1;
			float b = -2 * Vector2.Dot(p, d);
			float c = p.LengthSquared();
			float t;
			if (Math.Abs(a) < 1e-6f)
				t = Math.Abs(b) < 1e-6f ? 0 : -c / b;
			else
			{
				float disc = b * b - 4 * a * c;
				if (disc < 0)
					return ramp.At(1);
				float root = (float)Math.Sqrt(disc);
				t = Math.Max((-b + root) / (2 * a), (-b - root) / (2 * a));
			}
			return ramp.At(t);
		}
	}
}
