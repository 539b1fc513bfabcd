namespace DDCssLib
{
	/// <summary>
	/// The values of the "white-space" style property (keywords: the member names, case and hyphens aside).
	/// </summary>
	internal enum ddWhiteSpaceTypes
	{
		Inherit,
		Normal,
		NoWrap,
		Pre
	}
}
