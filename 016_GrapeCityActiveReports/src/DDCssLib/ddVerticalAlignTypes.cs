namespace DDCssLib
{
	/// <summary>
	/// The values of the "vertical-align" style property (keywords: the member names, case and hyphens aside).
	/// </summary>
	internal enum ddVerticalAlignTypes
	{
		Inherit,
		Top,
		Middle,
		Bottom
	}
}
