using System;
using System.Runtime.InteropServices;

namespace GrapeCity.Documents.Imaging
{
	/// <summary>
	/// One byte a pixel, 0 (clear) to 255 (full), rows of PixelWidth bytes from bf_. Used as a
	/// soft mask: each drawn colour's alpha is scaled by the byte under it.
	/// </summary>
	public class GrayscaleBitmap : IDisposable
	{
		internal unsafe byte* bf_;

		public unsafe GrayscaleBitmap(int pixelWidth, int pixelHeight)
		{
			PixelWidth = pixelWidth;
			PixelHeight = pixelHeight;
			int bytes = Math.Max(pixelWidth * pixelHeight, 1);
			bf_ = (byte*)Marshal.AllocHGlobal(bytes);
			for (int i = 0; i < bytes; i++)
				bf_[i] = 0;
		}

		public int PixelWidth { get; }

		public int PixelHeight { get; }

		public unsafe byte this[int x, int y]
		{
			get => bf_[y * PixelWidth + x];
			set => bf_[y * PixelWidth + x] = value;
		}

		public unsafe void Dispose()
		{
			if (bf_ != null)
			{
				Marshal.FreeHGlobal((IntPtr)bf_);
				bf_ = null;
			}
		}
	}
}
