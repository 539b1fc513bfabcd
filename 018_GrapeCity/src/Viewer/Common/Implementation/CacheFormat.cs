namespace GrapeCity.Viewer.Common.Implementation
{
	/// <summary>
	/// The form a cached page view keeps its drawing in.
	/// </summary>
	public enum CacheFormat
	{
		Metafile,
		Bitmap
	}
}
