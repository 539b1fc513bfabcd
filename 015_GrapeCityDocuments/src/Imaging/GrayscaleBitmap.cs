using System;
using System.Runtime.InteropServices;

namespace GrapeCity.Documents.Imaging
{
	/// <summary>
	/// One byte a pixel, 0 (clear) to 255 (full), rows of PixelWidth bytes from pixels. Used as a
	/// soft mask: each drawn colour's alpha is scaled by the byte under it.
	/// </summary>
	public class GrayscaleBitmap : IDisposable
	{
		internal unsafe byte* pixels;

		public unsafe GrayscaleBitmap(int pixelWidth, int pixelHeight)
		{
			PixelWidth = pixelWidth;
			PixelHeight = pixelHeight;
			int bytes = Math.Max(pixelWidth * pixelHeight, 1);
			pixels = (byte*)Marshal.AllocHGlobal(bytes);
			for (int i = 0; i < bytes; i++)
				pixels[i] = 0;
		}

		public int PixelWidth { get; }

		public int PixelHeight { get; }

		public unsafe byte this[int x, int y]
		{
			get => pixels[y * PixelWidth + x];
			set => pixels[y * PixelWidth + x] = value;
		}

		public unsafe void Dispose()
		{
			if (pixels != null)
			{
				Marshal.FreeHGlobal((IntPtr)pixels);
				pixels = null;
			}
		}
	}
}
