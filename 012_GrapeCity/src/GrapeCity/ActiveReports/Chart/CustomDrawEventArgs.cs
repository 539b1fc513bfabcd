using ActiveReports.Chart.Internal;
using System;

namespace GrapeCity.ActiveReports.Chart {
	/// <summary>
	/// Contains event data that is sent to the <see cref="E:GrapeCity.ActiveReports.Chart.Chart.PostCustomDraw" /> event.
	/// </summary>
	public sealed class CustomDrawEventArgs : EventArgs {
	}
}
