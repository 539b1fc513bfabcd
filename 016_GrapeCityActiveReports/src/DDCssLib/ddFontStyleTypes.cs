namespace DDCssLib
{
	/// <summary>
	/// The values of the "font-style" style property (keywords: the member names, case and hyphens aside).
	/// </summary>
	internal enum ddFontStyleTypes
	{
		Inherit,
		Normal,
		Italic,
		Oblique
	}
}
