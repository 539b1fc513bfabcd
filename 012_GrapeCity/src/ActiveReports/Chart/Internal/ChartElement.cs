namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// An element of the chart that can take the mouse.
	/// </summary>
	internal abstract class ChartElement
	{
		/// <summary>The element's mouse handler, or null.</summary>
		public IMouseHandler MouseHandler;
	}
}
