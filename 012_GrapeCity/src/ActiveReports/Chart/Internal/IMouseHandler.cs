namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// What the mouse hits where a drawn region is registered for it.
	/// </summary>
	internal interface IMouseHandler
	{
		string Name { get; }
	}
}
