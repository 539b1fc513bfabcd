namespace DDCssLib
{
	/// <summary>
	/// The values of the "text-shrink-to-fit" style property (keywords: the member names, case and hyphens aside).
	/// </summary>
	internal enum ddShrinkToFitTypes
	{
		None,
		True
	}
}
