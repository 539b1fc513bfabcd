namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// Extra data of a drawing step, kept with the region registered for it.
	/// </summary>
	internal sealed class DrawParams
	{
	}
}
