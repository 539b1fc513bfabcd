using System;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// A mouse event over a chart element.
	/// </summary>
	public class GraphMouseEventArgs : EventArgs
	{
	}
}
