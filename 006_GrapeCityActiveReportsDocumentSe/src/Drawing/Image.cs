using System;
using System.Drawing;
using System.IO;
using System.Text;
using GrapeCity.ActiveReports.Document.Drawing.Imaging;

namespace GrapeCity.ActiveReports.Document.Drawing
{
	/// <summary>
	/// An image of a document page: its encoded bytes, with the size, resolution and format read from them.
	/// </summary>
	public sealed class Image
	{
		private Image(byte[] data)
		{
			Data = data;
			try
			{
				using (var gdi = System.Drawing.Image.FromStream(new MemoryStream(data)))
				{
					Width = gdi.Width;
					Height = gdi.Height;
					HorizontalResolution = gdi.HorizontalResolution;
					VerticalResolution = gdi.VerticalResolution;
					RawFormat = new ImageFormat(gdi.RawFormat.Guid);
				}
			}
			catch (ArgumentException)
			{
				// Not a format GDI+ decodes: an SVG when it says so, else of unknown format and size.
				var head = Encoding.UTF8.GetString(data, 0, Math.Min(data.Length, 512));
				RawFormat = head.Contains("<svg") ? ImageFormat.Svg : new ImageFormat(Guid.Empty);
			}
		}

		/// <summary>
		/// Reads an image from the stream, from its current position to its end.
		/// </summary>
		public static Image FromStream(Stream stream)
		{
			var buffer = new MemoryStream();
			stream.CopyTo(buffer);
			return new Image(buffer.ToArray());
		}

		private Image(byte[] data, ImageFormat format, int width, int height, float horizontalResolution, float verticalResolution)
		{
			Data = data;
			RawFormat = format;
			Width = width;
			Height = height;
			HorizontalResolution = horizontalResolution;
			VerticalResolution = verticalResolution;
		}

		/// <summary>
		/// Takes the whole stream as an image of the given format, size and resolution (an SVG, whose size GDI+ can't
		/// read).
		/// </summary>
		public static Image FromStream(Stream stream, ImageFormat format, int width, int height, float horizontalResolution, float verticalResolution)
		{
			var buffer = new MemoryStream();
			stream.Position = 0;
			stream.CopyTo(buffer);
			return new Image(buffer.ToArray(), format, width, height, horizontalResolution, verticalResolution);
		}

		/// <summary>
		/// Gets the encoded bytes of the image.
		/// </summary>
		public byte[] Data { get; }

		/// <summary>
		/// Gets the width in pixels.
		/// </summary>
		public int Width { get; }

		/// <summary>
		/// Gets the height in pixels.
		/// </summary>
		public int Height { get; }

		/// <summary>
		/// Gets the size in pixels.
		/// </summary>
		public Size Size => new Size(Width, Height);

		/// <summary>
		/// Gets the horizontal resolution in dots per inch.
		/// </summary>
		public float HorizontalResolution { get; }

		/// <summary>
		/// Gets the vertical resolution in dots per inch.
		/// </summary>
		public float VerticalResolution { get; }

		/// <summary>
		/// Gets the file format of the image.
		/// </summary>
		public ImageFormat RawFormat { get; }
	}
}
