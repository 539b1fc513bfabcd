using System.Drawing.Imaging;
using System.IO;
using GrapeCity.ActiveReports.Extensibility.Rendering;

namespace GrapeCity.ActiveReports.Tools
{
	/// <summary>
	/// Services that only Windows gives.
	/// </summary>
	internal static partial class WinCoreTools
	{
		/// <summary>
		/// A converter that turns images, metafiles among them, into PNG with GDI+.
		/// </summary>
		public static IImageConverterService GetEmfConverter() => new GdiPngConverter();

		private sealed class GdiPngConverter : IImageConverterService
		{
			public ImageInfo Convert(ImageInfo imageInfo)
			{
				using (var image = System.Drawing.Image.FromStream(imageInfo.Stream))
				{
					imageInfo.Stream.Position = 0;
					var stream = new MemoryStream();
					image.Save(stream, ImageFormat.Png);
					stream.Position = 0;
					return new ImageInfo(stream, "image/png");
				}
			}
		}
	}
}
