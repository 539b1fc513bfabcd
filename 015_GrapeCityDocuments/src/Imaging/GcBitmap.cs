using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using GrapeCity.Documents.Imaging.Exif;

namespace GrapeCity.Documents.Imaging
{
	/// <summary>
	/// A 32-bit bitmap held in unmanaged memory, one straight-alpha ARGB uint a pixel, rows of
	/// PixelWidth pixels one after another; pixels points at the first pixel.
	/// </summary>
	public class GcBitmap : IDisposable
	{
		internal unsafe uint* pixels;

		public GcBitmap()
		{
		}

		public GcBitmap(int pixelWidth, int pixelHeight, bool opaque, float dpiX = 96f, float dpiY = 96f, bool premultiplied = false)
		{
			DpiX = dpiX;
			DpiY = dpiY;
			Premultiplied = premultiplied;
			Allocate(pixelWidth, pixelHeight, opaque);
		}

		public int PixelWidth { get; private set; }

		public int PixelHeight { get; private set; }

		public bool Opaque { get; private set; }

		public bool Premultiplied { get; private set; }

		public float DpiX { get; private set; } = 96f;

		public float DpiY { get; private set; } = 96f;

		public unsafe bool HasImage => pixels != null;

		/// <summary>
		/// The pixel at column x and row y as 0xAARRGGBB.
		/// </summary>
		public unsafe uint this[int x, int y]
		{
			get
			{
				CheckPixel(x, y);
				return pixels[y * PixelWidth + x];
			}
			set
			{
				CheckPixel(x, y);
				pixels[y * PixelWidth + x] = value;
			}
		}

		/// <summary>
		/// A graphics that draws onto this bitmap, after filling every pixel with backColor
		/// when one is given.
		/// </summary>
		public unsafe GcBitmapGraphics CreateGraphics(Color? backColor = null)
		{
			if (!HasImage)
				throw new InvalidOperationException(Localization.Strings.GcBitmapNotInit);
			if (backColor.HasValue)
			{
				uint fill = (uint)backColor.Value.ToArgb();
				for (long i = 0, n = (long)PixelWidth * PixelHeight; i < n; i++)
					pixels[i] = fill;
			}
			return new GcBitmapGraphics(this);
		}

		/// <summary>
		/// The trial licence stays in force: no key is checked or granted here.
		/// </summary>
		public void ApplyLicenseKey(string key)
		{
		}

		/// <summary>
		/// Replaces the pixels with those of an image read from the stream, in any format
		/// System.Drawing reads.
		/// </summary>
		public void Load(Stream stream)
		{
			using (var image = new Bitmap(stream))
			{
				LoadFrom(image);
				// Tag 0x0112 is the EXIF orientation, a 16-bit value.
				var orientation = Array.Find(image.PropertyItems, p => p.Id == 0x0112);
				ExifProfile = orientation == null ? null : new ExifProfile { Orientation = (ExifOrientation)BitConverter.ToUInt16(orientation.Value, 0) };
			}
		}

		/// <summary>The EXIF data of the loaded image, or null when it had none.</summary>
		public ExifProfile ExifProfile { get; private set; }

		/// <summary>A new bitmap holding this one turned and flipped.</summary>
		public GcBitmap FlipRotate(FlipRotateAction action)
		{
			var name = action == FlipRotateAction.None ? "RotateNoneFlipNone" : action == FlipRotateAction.FlipX ? "RotateNoneFlipX" : action.ToString();
			using (var image = ToBitmap())
			{
				image.RotateFlip((RotateFlipType)Enum.Parse(typeof(RotateFlipType), name));
				var result = new GcBitmap();
				result.LoadFrom(image);
				result.Opaque = Opaque;
				return result;
			}
		}

		private unsafe void LoadFrom(Bitmap image)
		{
			DpiX = image.HorizontalResolution;
			DpiY = image.VerticalResolution;
			Premultiplied = false;
			Allocate(image.Width, image.Height, !Image.IsAlphaPixelFormat(image.PixelFormat));
			var data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			try
			{
				for (int y = 0; y < PixelHeight; y++)
					Buffer.MemoryCopy((byte*)data.Scan0 + y * data.Stride, pixels + y * PixelWidth, PixelWidth * 4L, PixelWidth * 4L);
			}
			finally
			{
				image.UnlockBits(data);
			}
		}

		public void SaveAsPng(Stream stream) => Save(stream, ImageFormat.Png);

		public void SaveAsBmp(Stream stream) => Save(stream, ImageFormat.Bmp);

		public void SaveAsGif(Stream stream) => Save(stream, ImageFormat.Gif);

		public void SaveAsTiff(Stream stream) => Save(stream, ImageFormat.Tiff);

		public void SaveAsIco(Stream stream) => Save(stream, ImageFormat.Icon);

		public void SaveAsJpeg(Stream stream) => Save(stream, ImageFormat.Jpeg);

		/// <summary>
		/// Saves as JPEG at the given quality (0 to 100); the second argument is not used.
		/// </summary>
		public void SaveAsJpeg(Stream stream, object options, int quality)
		{
			var encoder = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
			using (var image = ToBitmap())
			using (var parameters = new EncoderParameters(1))
			{
				parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
				image.Save(stream, encoder, parameters);
			}
		}

		private void Save(Stream stream, ImageFormat format)
		{
			using (var image = ToBitmap())
				image.Save(stream, format);
		}

		private unsafe Bitmap ToBitmap()
		{
			if (!HasImage)
				throw new InvalidOperationException(Localization.Strings.GcBitmapNotInit);
			var image = new Bitmap(PixelWidth, PixelHeight, PixelFormat.Format32bppArgb);
			image.SetResolution(DpiX, DpiY);
			var data = image.LockBits(new Rectangle(0, 0, PixelWidth, PixelHeight), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
			for (int y = 0; y < PixelHeight; y++)
				Buffer.MemoryCopy(pixels + y * PixelWidth, (byte*)data.Scan0 + y * data.Stride, PixelWidth * 4L, PixelWidth * 4L);
			image.UnlockBits(data);
			return image;
		}

		private unsafe void Allocate(int pixelWidth, int pixelHeight, bool opaque)
		{
			Dispose();
			PixelWidth = pixelWidth;
			PixelHeight = pixelHeight;
			Opaque = opaque;
			long bytes = (long)pixelWidth * pixelHeight * 4;
			pixels = (uint*)Marshal.AllocHGlobal((IntPtr)Math.Max(bytes, 4));
			// A new opaque bitmap starts white, any other transparent.
			uint fill = opaque ? 0xFFFFFFFFu : 0u;
			for (long i = 0; i < bytes / 4; i++)
				pixels[i] = fill;
		}

		private void CheckPixel(int x, int y)
		{
			if (x < 0 || y < 0 || x >= PixelWidth || y >= PixelHeight)
				throw new ArgumentOutOfRangeException(x < 0 || x >= PixelWidth ? nameof(x) : nameof(y));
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
