namespace GrapeCity.Documents.Text
{
	/// <summary>
	/// A font that text may be set in, as a FontCollection hands it on; its callers only pass
	/// it along, so it carries nothing of its own yet.
	/// </summary>
	public class Font
	{
	}
}
