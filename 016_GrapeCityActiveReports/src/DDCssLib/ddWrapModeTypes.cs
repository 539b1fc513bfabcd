namespace DDCssLib
{
	/// <summary>
	/// The values of the "text-wrap-mode" style property (keywords: the member names, case and hyphens aside).
	/// </summary>
	internal enum ddWrapModeTypes
	{
		Inherit,
		WordWrap,
		CharWrap,
		NoWrap
	}
}
