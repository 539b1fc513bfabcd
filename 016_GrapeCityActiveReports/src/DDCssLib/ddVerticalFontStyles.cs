namespace DDCssLib
{
	/// <summary>
	/// The values of the "ddo-font-vertical" style property (keywords: the member names, case and hyphens aside).
	/// </summary>
	internal enum ddVerticalFontStyles
	{
		Inherit,
		False,
		True
	}
}
