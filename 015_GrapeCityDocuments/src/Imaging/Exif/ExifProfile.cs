namespace GrapeCity.Documents.Imaging.Exif
{
	/// <summary>
	/// The EXIF data of a loaded image that the program reads.
	/// </summary>
	public class ExifProfile
	{
		public ExifOrientation Orientation { get; set; }
	}
}
