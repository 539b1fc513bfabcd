using System;
using System.Drawing;

namespace GrapeCity.Documents.Imaging.Util
{
	/// <summary>
	/// Colours between two end colours, looked up by a position clamped to 0..1.
	/// </summary>
	internal sealed class ColorRamp
	{
		private readonly uint[] colors = new uint[256];

		internal ColorRamp(Color start, Color end)
		{
			for (int k = 0; k < 256; k++)
			{
				float t = k / 255f;
				colors[k] = (uint)(Mix(start.A, end.A, t) << 24 | Mix(start.R, end.R, t) << 16 | Mix(start.G, end.G, t) << 8 | Mix(start.B, end.B, t));
			}
		}

		private static int Mix(int a, int b, float t) => (int)(a + (b - a) * t + 0.5f);

		internal uint At(float t) => colors[(int)(Math.Max(0f, Math.Min(1f, float.IsNaN(t) ? 0f : t)) * 255 + 0.5f)];
	}
}
