namespace DDCssLib
{
	/// <summary>
	/// The values of the "text-align" style property (keywords: the member names, case and hyphens aside).
	/// </summary>
	internal enum ddTextAlignTypes
	{
		Inherit,
		Left,
		Right,
		Center,
		Justify
	}
}
