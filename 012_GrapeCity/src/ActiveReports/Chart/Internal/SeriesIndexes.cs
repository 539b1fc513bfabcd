namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// The roles of a series' value sets; a renderer tells at which place it reads each, and how
	/// many it needs (Count).
	/// </summary>
	internal enum SeriesIndexes
	{
		XValue,
		YValue,
		Value,
		Count
	}
}
