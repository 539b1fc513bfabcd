using System.Drawing;
using System.Numerics;
using GrapeCity.Documents.Drawing;
using GrapeCity.Documents.Imaging.Util;

namespace GrapeCity.Documents.Imaging.Internal
{
	/// <summary>
	/// A linear gradient over the given bounds: a point's colour follows its projection on the
	/// line from the brush's start to its end point, padded with the end colours beyond.
	/// </summary>
	internal sealed class LinearGradientFiller : BrushFiller
	{
		private readonly ColorRamp ramp;
		private readonly Vector2 start, direction;

		internal LinearGradientFiller(LinearGradientBrush brush, RectangleF bounds)
		{
			ramp = new ColorRamp(brush.StartColor, brush.EndColor);
			start = new Vector2(bounds.X + brush.StartPoint.X * bounds.Width, bounds.Y + brush.StartPoint.Y * bounds.Height);
			var end = new Vector2(bounds.X + brush.EndPoint.X * bounds.Width, bounds.Y + brush.EndPoint.Y * bounds.Height);
			var d = end - start;
			direction = d.LengthSquared() > 0 ? d / d.LengthSquared() : Vector2.Zero;
		}

		internal override uint ColorAt(Vector2 point) => ramp.At(Vector2.Dot(point - start, direction));
	}
}
