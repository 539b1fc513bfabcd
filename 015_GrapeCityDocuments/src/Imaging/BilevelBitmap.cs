using System;
using System.Runtime.InteropServices;

namespace GrapeCity.Documents.Imaging
{
	/// <summary>
	/// One bit a pixel, rows padded to whole bytes, most significant bit first. The renderer
	/// sets the bit of every pixel it paints, so the mask ends up showing what was drawn.
	/// </summary>
	public class BilevelBitmap : IDisposable
	{
		private unsafe byte* bits;
		private readonly int stride;

		public unsafe BilevelBitmap(int pixelWidth, int pixelHeight)
		{
			PixelWidth = pixelWidth;
			PixelHeight = pixelHeight;
			stride = (pixelWidth + 7) / 8;
			int bytes = Math.Max(stride * pixelHeight, 1);
			bits = (byte*)Marshal.AllocHGlobal(bytes);
			for (int i = 0; i < bytes; i++)
				bits[i] = 0;
		}

		public int PixelWidth { get; }

		public int PixelHeight { get; }

		public unsafe bool this[int x, int y] => (GetRow(y)[x >> 3] & (0x80 >> (x & 7))) != 0;

		/// <summary>The first byte of row y.</summary>
		internal unsafe byte* GetRow(int y) => bits + y * stride;

		/// <summary>Sets the bit of pixel x in the row.</summary>
		internal unsafe void SetBit(byte* row, int x) => row[x >> 3] |= (byte)(0x80 >> (x & 7));

		/// <summary>Sets the bit of pixel x in the row to value.</summary>
		internal unsafe void WriteBit(byte* row, int x, bool value)
		{
			if (value)
				SetBit(row, x);
			else
				row[x >> 3] &= (byte)~(0x80 >> (x & 7));
		}

		/// <summary>Sets the bits of pixels x0 (inclusive) to x1 (exclusive).</summary>
		internal unsafe void SetBits(byte* row, int x0, int x1)
		{
			for (int x = x0; x < x1; x++)
				SetBit(row, x);
		}

		/// <summary>Sets the bits of pixels x0 (inclusive) to x1 (exclusive) to value.</summary>
		internal unsafe void WriteBits(byte* row, int x0, int x1, bool value)
		{
			for (int x = x0; x < x1; x++)
				WriteBit(row, x, value);
		}

		public unsafe void Dispose()
		{
			if (bits != null)
			{
				Marshal.FreeHGlobal((IntPtr)bits);
				bits = null;
			}
		}
	}
}
