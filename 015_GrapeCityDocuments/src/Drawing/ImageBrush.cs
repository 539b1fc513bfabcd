using GrapeCity.Documents.Imaging;

namespace GrapeCity.Documents.Drawing
{
	/// <summary>
	/// Fills with a bitmap repeated across the plane, one bitmap pixel per brush-space unit.
	/// </summary>
	public class ImageBrush : Brush
	{
		public ImageBrush(GcBitmap image)
		{
			Image = image;
		}

		public GcBitmap Image { get; set; }

		public override bool Visible => Image != null && Image.HasImage;
	}
}
