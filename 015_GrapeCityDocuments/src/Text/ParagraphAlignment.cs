namespace GrapeCity.Documents.Text
{
	/// <summary>
	/// Where the lines sit in the layout's height: from the top (Near) or centred.
	/// </summary>
	public enum ParagraphAlignment
	{
		Near,
		Center
	}
}
