namespace GrapeCity.Documents.Drawing
{
	/// <summary>
	/// Which points of self-overlapping figures are inside: Alternate by the even-odd rule,
	/// Winding by the non-zero rule.
	/// </summary>
	public enum FillMode
	{
		Alternate,
		Winding
	}
}
