namespace GrapeCity.Documents.Drawing
{
	/// <summary>
	/// How an image is placed in the rectangle it is drawn to.
	/// </summary>
	public enum ImageAlign
	{
		/// <summary>Stretched to fill the rectangle.</summary>
		ScaleImage
	}
}
