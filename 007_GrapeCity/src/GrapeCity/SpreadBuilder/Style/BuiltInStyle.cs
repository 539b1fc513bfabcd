namespace GrapeCity.SpreadBuilder.Style
{
	/// <summary>
	/// A built-in cell style (Normal, Comma, Currency, Percent...): the style number, its outline
	/// level and the XF record it uses (high bit set for a built-in style).
	/// </summary>
	internal class BuiltInStyle
	{
		public byte level;
		public int indexXF;
		public byte builtInStyleNo;
	}
}
