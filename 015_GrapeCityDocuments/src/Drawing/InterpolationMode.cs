namespace GrapeCity.Documents.Drawing
{
	/// <summary>
	/// How images are resampled when drawn scaled.
	/// </summary>
	public enum InterpolationMode
	{
		Cubic
	}
}
