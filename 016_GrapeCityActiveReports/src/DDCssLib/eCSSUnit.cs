namespace DDCssLib
{
	/// <summary>
	/// The kind of a CSS value: text, a keyword, a color or a length in a unit.
	/// </summary>
	internal enum eCSSUnit
	{
		Undefined,
		String,
		Enumerated,
		Number,
		Color_Hex,
		Point,
		Pixel,
		Inch,
		Centimeter,
		Millimeter,
		Pica,
		Percent,
		Em
	}
}
