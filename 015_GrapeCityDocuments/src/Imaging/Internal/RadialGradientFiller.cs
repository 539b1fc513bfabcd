using System;
using System.Drawing;
using System.Numerics;
using GrapeCity.Documents.Drawing;
using GrapeCity.Documents.Imaging.Util;

namespace GrapeCity.Documents.Imaging.Internal
{
	/// <summary>
	/// A radial gradient about one centre: the start colour there, the end colour on the ellipse
	/// inscribed in the bounds and beyond.
	/// </summary>
	internal sealed class RadialGradientFiller : BrushFiller
	{
		private readonly ColorRamp ramp;
		private readonly Vector2 center, radius;

		internal RadialGradientFiller(RadialGradientBrush brush, RectangleF bounds)
		{
			ramp = new ColorRamp(brush.StartColor, brush.EndColor);
			center = new Vector2(bounds.X + brush.CenterOfEndCircle.X * bounds.Width, bounds.Y + brush.CenterOfEndCircle.Y * bounds.Height);
			radius = new Vector2(Math.Max(bounds.Width / 2, 1e-6f), Math.Max(bounds.Height / 2, 1e-6f));
		}

		internal override uint ColorAt(Vector2 point) => ramp.At(((point - center) / radius).Length());
	}
}
