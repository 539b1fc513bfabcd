namespace GrapeCity.SpreadBuilder.Style
{
	/// <summary>
	/// Underline style of a font; the values are those of the FONT record.
	/// </summary>
	public enum FontUnderlineStyles : byte
	{
		None = 0,
		Single = 1,
		Double = 2,
		SingleAcc = 0x21,
		DoubleAcc = 0x22
	}
}
