/*
 * Names the image file formats of a chart, each instance carrying the GUID of the System.Drawing
 * format of the same name.
 */
using System;

namespace GrapeCity.ActiveReports.Chart.Drawing.Imaging
{
	/// <summary>
	/// File format of a chart's image, identified by the GUID that GDI+ gives the format.
	/// </summary>
	public sealed class ImageFormat
	{
		/// <summary>
		/// The class defines no equality, so == on two instances compares references, not GUIDs;
		/// compare Guid values to match an instance built from a GUID with these.
		/// </summary>
		public static readonly ImageFormat Bmp = new ImageFormat(System.Drawing.Imaging.ImageFormat.Bmp.Guid);
		public static readonly ImageFormat MemoryBmp = new ImageFormat(System.Drawing.Imaging.ImageFormat.MemoryBmp.Guid);
		public static readonly ImageFormat Emf = new ImageFormat(System.Drawing.Imaging.ImageFormat.Emf.Guid);
		public static readonly ImageFormat Wmf = new ImageFormat(System.Drawing.Imaging.ImageFormat.Wmf.Guid);
		public static readonly ImageFormat Gif = new ImageFormat(System.Drawing.Imaging.ImageFormat.Gif.Guid);
		public static readonly ImageFormat Jpeg = new ImageFormat(System.Drawing.Imaging.ImageFormat.Jpeg.Guid);
		public static readonly ImageFormat Png = new ImageFormat(System.Drawing.Imaging.ImageFormat.Png.Guid);
		public static readonly ImageFormat Tiff = new ImageFormat(System.Drawing.Imaging.ImageFormat.Tiff.Guid);

		/// <summary>
		/// Any GUID is accepted, including one that matches none of the listed formats.
		/// </summary>
		public ImageFormat(Guid guid)
		{
			Guid = guid;
		}

		public Guid Guid { get; }
	}
}
