namespace DDCssLib
{
	/// <summary>
	/// The values of the "text-enable-kinsoku" style property (keywords: the member names, case and hyphens aside).
	/// </summary>
	internal enum ddKinsokuTypes
	{
		Auto,
		True,
		False
	}
}
