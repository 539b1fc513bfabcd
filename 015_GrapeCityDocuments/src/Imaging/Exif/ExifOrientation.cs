namespace GrapeCity.Documents.Imaging.Exif
{
	/// <summary>
	/// Where the stored image's first row and column belong on the shown picture, by the EXIF
	/// Orientation tag's values.
	/// </summary>
	public enum ExifOrientation
	{
		Unknown = 0,
		TopLeft = 1,
		TopRight = 2,
		BottomRight = 3,
		BottomLeft = 4,
		LeftTop = 5,
		RightTop = 6,
		RightBottom = 7,
		LeftBottom = 8
	}
}
