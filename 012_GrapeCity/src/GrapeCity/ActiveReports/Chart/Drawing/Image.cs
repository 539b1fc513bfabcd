using System.Drawing.Imaging;
using System.IO;

namespace GrapeCity.ActiveReports.Chart.Drawing
{
	/// <summary>
	/// An image held by a chart item, over a System.Drawing image.
	/// </summary>
	public sealed class Image
	{
		public Image(System.Drawing.Image native)
		{
			Native = native;
		}

		public System.Drawing.Image Native { get; }

		public ImageFormat RawFormat => Native.RawFormat;

		public void Save(Stream stream, ImageFormat format)
		{
			Native.Save(stream, format);
		}

		public static Image FromStream(Stream stream)
		{
			return new Image(System.Drawing.Image.FromStream(stream));
		}
	}
}
