namespace DDCssLib
{
	/// <summary>
	/// The values of the "text-justify" style property (keywords: the member names, case and hyphens aside).
	/// </summary>
	internal enum ddTextJustifyTypes
	{
		Auto,
		Distribute,
		DistributeAllLines
	}
}
