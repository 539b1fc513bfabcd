namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// A hyperlink on a cell.
	/// </summary>
	internal struct HyperlinkRecord
	{
		public int rw;
		public int column;
		public string thelink;
	}
}
