namespace GrapeCity.Documents.Imaging
{
	/// <summary>
	/// A clockwise turn, then a flip across the vertical axis (FlipX) or none.
	/// </summary>
	public enum FlipRotateAction
	{
		None,
		FlipX,
		Rotate90FlipNone,
		Rotate90FlipX,
		Rotate180FlipNone,
		Rotate180FlipX,
		Rotate270FlipNone,
		Rotate270FlipX
	}
}
