namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// Interactive options of the chart control.
	/// </summary>
	public enum UIOptions
	{
		None
	}
}
