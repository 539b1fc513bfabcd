using System;

namespace GrapeCity.ActiveReports.Document.Drawing.Imaging
{
	/// <summary>
	/// File format of an image, identified by the GUID that GDI+ gives the format.
	/// </summary>
	public sealed class ImageFormat
	{
		public static readonly ImageFormat Bmp = new ImageFormat(System.Drawing.Imaging.ImageFormat.Bmp.Guid);
		public static readonly ImageFormat Emf = new ImageFormat(System.Drawing.Imaging.ImageFormat.Emf.Guid);
		public static readonly ImageFormat Wmf = new ImageFormat(System.Drawing.Imaging.ImageFormat.Wmf.Guid);
		public static readonly ImageFormat Gif = new ImageFormat(System.Drawing.Imaging.ImageFormat.Gif.Guid);
		public static readonly ImageFormat Jpeg = new ImageFormat(System.Drawing.Imaging.ImageFormat.Jpeg.Guid);
		public static readonly ImageFormat Png = new ImageFormat(System.Drawing.Imaging.ImageFormat.Png.Guid);
		public static readonly ImageFormat Tiff = new ImageFormat(System.Drawing.Imaging.ImageFormat.Tiff.Guid);
		public static readonly ImageFormat MemoryBmp = new ImageFormat(System.Drawing.Imaging.ImageFormat.MemoryBmp.Guid);
		public static readonly ImageFormat Icon = new ImageFormat(System.Drawing.Imaging.ImageFormat.Icon.Guid);
		/// <summary>
		/// SVG, which GDI+ does not know; this GUID is the project's own.
		/// </summary>
		public static readonly ImageFormat Svg = new ImageFormat(new Guid("5a1f2b0e-7c4d-4e57-9a3c-0d6b1e8f2a41"));

		/// <summary>
		/// Creates a format with the GUID.
		/// </summary>
		public ImageFormat(Guid guid)
		{
			Guid = guid;
		}

		/// <summary>
		/// Gets the GUID of the format.
		/// </summary>
		public Guid Guid { get; }

		/// <inheritdoc/>
		public override bool Equals(object obj) => obj is ImageFormat f && f.Guid == Guid;

		/// <inheritdoc/>
		public override int GetHashCode() => Guid.GetHashCode();

		public static bool operator ==(ImageFormat a, ImageFormat b) => a?.Guid == b?.Guid;
		public static bool operator !=(ImageFormat a, ImageFormat b) => !(a == b);
	}
}
