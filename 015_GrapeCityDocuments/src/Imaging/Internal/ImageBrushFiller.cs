using System;
using System.Numerics;
using GrapeCity.Documents.Drawing;

namespace GrapeCity.Documents.Imaging.Internal
{
	/// <summary>
	/// Repeats the brush's bitmap across brush space, taking the pixel under each point.
	/// </summary>
	internal sealed class ImageBrushFiller : BrushFiller
	{
		private readonly GcBitmap image;

		internal ImageBrushFiller(ImageBrush brush)
		{
			image = brush.Image;
		}

		internal override uint ColorAt(Vector2 point)
		{
			int w = image.PixelWidth, h = image.PixelHeight;
			int x = (int)Math.Floor(point.X) % w, y = (int)Math.Floor(point.Y) % h;
			return image[x < 0 ? x + w : x, y < 0 ? y + h : y];
		}
	}
}
