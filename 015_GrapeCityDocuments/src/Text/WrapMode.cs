namespace GrapeCity.Documents.Text
{
	/// <summary>
	/// Whether lines break only at line breaks (NoWrap) or also between words to fit the width.
	/// </summary>
	public enum WrapMode
	{
		NoWrap,
		WordWrap
	}
}
